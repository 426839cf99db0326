/*
 * Spawns a floating "+N" text at a world point's screen position, moves it to a target and then
 * destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UIExperienceFlyer : MonoBehaviour
	{
		private const float FLY_DURATION = 0.8f;

		[SerializeField] private Text _flyerPrefab;
		[SerializeField] private RectTransform _target;

		public int LastExperience { get; private set; }

		public void ShowFlyer(Vector3 worldPosition, int experience, float delay = 0f)
		{
			LastExperience = experience;
			// LastExperience is recorded even for zero or negative amounts, which show nothing.
			if (_flyerPrefab == null || experience <= 0)
			{
				return;
			}
			if (delay > 0f)
			{
				// Re-enters with no delay once the wait ends, e.g. a delay of 0.5 shows the flyer
				// half a second later.
				DOVirtual.DelayedCall(delay, () => ShowFlyer(worldPosition, experience));
				return;
			}
			Text flyer = Instantiate(_flyerPrefab, transform, false);
			flyer.text = string.Format("+{0}", experience);
			Camera boardCamera = Camera.main;
			// Without a main camera the world position is used unchanged.
			flyer.transform.position = boardCamera != null ? boardCamera.WorldToScreenPoint(worldPosition) : worldPosition;
			Vector3 target = _target != null ? _target.position : transform.position;
			flyer.transform.DOMove(target, FLY_DURATION).OnComplete(() => Destroy(flyer.gameObject));
		}
	}
}
