/*
 * Shows this effect over a board zone, keeping its own z, and destroys its game object once the
 * configured duration has passed.
 */
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class OnBoardMedicEffect : MonoBehaviour
	{
		[SerializeField] private float _duration = 1f;

		public void ShowEffectInZone(BoardZone zone)
		{
			if (zone != null)
			{
				transform.position = new Vector3(zone.Positon.x, zone.Positon.y, transform.position.z);
			}
			gameObject.SetActive(true);
			// The check skips the destroy when the object is already gone by the time the delay
			// ends.
			DOVirtual.DelayedCall(_duration, () => { if (this != null) Destroy(gameObject); });
		}
	}
}
