/*
 * Plays the MasterAudio sound group named in the inspector when the action runs, fire-and-forget,
 * keeping no handle to the playing variation.
 */
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Actions
{
	public class PlaySoundAction : BasicAction
	{
		/// <summary>
		/// The attribute lets the inspector offer MasterAudio sound group names for this string.
		/// </summary>
		[SoundGroup]
		[SerializeField]
		private string _sound;

		protected override void Execution() => MasterAudio.PlaySoundAndForget(_sound);
	}
}
