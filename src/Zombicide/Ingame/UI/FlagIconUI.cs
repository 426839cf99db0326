/*
 * Switches a flag icon between its collected and not-collected looks by setting one of two
 * Animator triggers; RequireComponent guarantees the Animator that SetCollected looks up on each
 * call.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Selrolor.Zombicide.Ingame.UI
{
	[RequireComponent(typeof(Animator))]
	public class FlagIconUI : MonoBehaviour
	{
		[SerializeField]
		private UnityEngine.UI.Image flagImage;
	
		const string ANIMATOR_TRIGGER_COLLECTED = "ShowBullet";
		const string ANIMATOR_TRIGGER_NOT_COLLECTED = "ShowBulletShadow";
	
		public void SetCollected(bool collected) {
			GetComponent<Animator>().SetTrigger(collected ? ANIMATOR_TRIGGER_COLLECTED : ANIMATOR_TRIGGER_NOT_COLLECTED);
		}
	}
}
