/*
 * Keeps this RectTransform at the target's position and sized to cover both the target and a
 * minimum rect. Each axis is rounded up to a fixed part plus a whole number of tiles. It runs
 * every LateUpdate, and disables itself if any of its rect references is missing.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Weapons
{
	public class UIWeaponsInventoryListExtraBackground : MonoBehaviour
	{
		[SerializeField]
		private RectTransform minSize;

		[SerializeField]
		private RectTransform targetSize;

		[SerializeField]
		private Vector2 untiliedSize;

		[SerializeField]
		private Vector2 tiliedSize;

		private RectTransform rectTransform;

		private void Start()
		{
			rectTransform = GetComponent<RectTransform>();

			LateUpdate();
		}

		private void LateUpdate()
		{
			if (rectTransform == null || minSize == null || targetSize == null)
			{
				enabled = false;

				return;
			}

			var pos = targetSize.position;
			var minSizeDelta = new Vector2(Mathf.Max(targetSize.rect.width, minSize.rect.width), Mathf.Max(targetSize.rect.height, minSize.rect.height));

			// Example: untiled 20, tile 32, needed 100 gives ceil(80/32)=3 tiles, so the width is
			// 20+96=116.
			minSizeDelta.x = untiliedSize.x + Mathf.Ceil((minSizeDelta.x - untiliedSize.x) / tiliedSize.x) * tiliedSize.x;
			minSizeDelta.y = untiliedSize.y + Mathf.Ceil((minSizeDelta.y - untiliedSize.y) / tiliedSize.y) * tiliedSize.y;

			rectTransform.position = pos;
			rectTransform.sizeDelta = minSizeDelta;
		}
	}
}
