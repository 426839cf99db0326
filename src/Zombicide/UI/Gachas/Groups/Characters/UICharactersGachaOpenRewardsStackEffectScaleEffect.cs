/*
 * When executed, tweens a transform, defaulting to this object's own, to the configured scale over
 * the configured duration and curve after an optional delay.
 */
using DG.Tweening;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public class UICharactersGachaOpenRewardsStackEffectScaleEffect : UIAction
    {
        [SerializeField]
        private AnimationCurve uiEffecCurve = Constants.UIAnimationCurveConstants.LINEAR_CURVE;
        [SerializeField]
        private Transform uiEffecTarget = null;
        [SerializeField]
        private float uiEffecDelay = 0f;
        [SerializeField]
        private float uiEffecDuration = 1f;
        /// <summary>
        /// Defaults to zero, so an unset scale shrinks the target to nothing.
        /// </summary>
        [SerializeField]
        private Vector3 uiEffecScale = Vector3.zero;

        protected override void Execution()
        {

            if (null == this.uiEffecTarget)
            {
                this.uiEffecTarget = this.transform;
            }
            if (null == this.uiEffecTarget)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiEffecTarget"), this);
                return;
            }

            var tween = (uiEffecTarget.DOScale(uiEffecScale, uiEffecDuration).SetEase(uiEffecCurve)).SetDelay(uiEffecDelay);
            // Zero delay: the tween is sent to its start and played, applying its start state at
            // once.
            if (uiEffecDelay == 0f)
            {
                tween.Goto(0f, true);
            }
        }
    }

}
