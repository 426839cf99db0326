/*
 * Drives one ability entry's visuals. The entry's width switches between two inspector widths on
 * select and unselect, a preset tween replays as a punch, and the lock icon plays an unlock
 * sequence.
 */
using DG.Tweening;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
    public class UICharacterAbilityController : MonoBehaviour
    {
        [SerializeField]
        private RectTransform connectorTransform;

        [SerializeField]
        private RectTransform widthTransform;

        [SerializeField]
        private DOTweenAnimation punchAniamtion;

        [SerializeField]
        private Transform lockIcon;

        [SerializeField]
        private float selectedWidth;

        [SerializeField]
        private float unselectedWidth;

        private const float ANIMATION_SCALING_UP_TIME = 0.5f;
        private const float ANIMATION_SCALING_DOWN_TIME = 0.2f;

        /// <summary>
        /// Equals the length of the unlock sequence's two appended steps, 0.5 + 0.2 = 0.7 seconds.
        /// </summary>
        public static float AnimationTime
        {
            get
            {
                return ANIMATION_SCALING_UP_TIME + ANIMATION_SCALING_DOWN_TIME;
            }
        }

        public RectTransform ConnectorTransform
        {
            get
            {
                return connectorTransform;
            }
        }

        public void Select()
        {
            // Only the width changes; the current height is kept.
            widthTransform.sizeDelta = new Vector2(selectedWidth, widthTransform.sizeDelta.y);
        }

        public void Unselect()
        {
            widthTransform.sizeDelta = new Vector2(unselectedWidth, widthTransform.sizeDelta.y);
        }

        public void Punch()
        {
            punchAniamtion.DORestart(true);
        }

        public void AnimateUnlocking()
        {
            
            Sequence unlock = DOTween.Sequence();

            // Passing false keeps the sequence on scaled time, so it slows or pauses with
            // Time.timeScale.
            unlock.SetUpdate(false);

            // The lock grows to 1.5 over 0.5 s while it shakes up to 30 degrees around z, then
            // shrinks to zero over 0.2 s. Join runs the shake alongside the grow, so both end
            // together.
            unlock
                .Append(lockIcon.DOScale(1.5f, ANIMATION_SCALING_UP_TIME))
                .Join(lockIcon.DOShakeRotation(0.5f, new Vector3(0f, 0f, 30), 20, 40, true))
                .Append(lockIcon.DOScale(0, ANIMATION_SCALING_DOWN_TIME));
        }
    }
}
