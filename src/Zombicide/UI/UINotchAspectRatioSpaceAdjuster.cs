/*
 * Insets a RectTransform sideways on very wide screens. On Awake, in edit mode as well as play
 * mode, it compares width divided by height with 1.8 and either pulls both horizontal edges in by
 * 150 units or resets every offset to zero. The check runs only from Awake, so a later change of
 * resolution is not applied.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class UINotchAspectRatioSpaceAdjuster : MonoBehaviour
    {
		/// <summary>
		/// Ratio above which the inset applies: 2340x1080 gives about 2.17 and is inset, while
		/// 1920x1080 gives about 1.78 and is not.
		/// </summary>
		private const float RATIO_THRESHOLD = 1.8f;
		private const int NOTCH_LEFT = 150;
		private const int NOTCH_RIGHT = 150;
		private const int NOTCH_TOP = 0;
		private const int NOTCH_BOTTOM = 0;
		private const int NO_NOTCH_LEFT = 0;
		private const int NO_NOTCH_RIGHT = 0;
		private const int NO_NOTCH_TOP = 0;
		private const int NO_NOTCH_BOTTOM = 0;
		private RectTransform rectTransform;

		private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            AdjustRectTransform();
        }

		private void AdjustRectTransform()
        {
            if (IsNotchAspecRatio())
            {
                rectTransform.offsetMin = new Vector2(NOTCH_LEFT, NOTCH_BOTTOM);
                // offsetMax is measured from the top-right anchor, so the right inset is negated
                // to move that edge inward.
                rectTransform.offsetMax = new Vector2(-NOTCH_RIGHT, NOTCH_TOP);
            }
            else
            {
                rectTransform.offsetMin = new Vector2(NO_NOTCH_LEFT, NO_NOTCH_BOTTOM);
                rectTransform.offsetMax = new Vector2(NO_NOTCH_RIGHT, NO_NOTCH_TOP);
            }
        }

		protected bool IsNotchAspecRatio()
        {
            float noNotchRatio = ((float)Screen.width / (float)Screen.height);
            bool valueToReturn = false;
            // The comparison is strict, so a ratio of exactly 1.8 counts as no notch.
            if (noNotchRatio > RATIO_THRESHOLD)
            {
                valueToReturn = true;
            }
            return valueToReturn;
        }
    }
}
