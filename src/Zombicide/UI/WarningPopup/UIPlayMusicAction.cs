/*
 * Starts the named clip on MasterAudio's playlist controller when this UI action runs.
 */
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.WarningPopup
{
	public class UIPlayMusicAction : UIAction
	{
		[SerializeField]
		private string clipName;

		 protected override void Execution()
        {
			// The clip name is passed as set in the inspector; an empty or unknown name is left
			// for MasterAudio to handle.
			MasterAudio.TriggerPlaylistClip(clipName);
		}
	}
}
