/*
 * When executed, fades a CanvasGroup, falling back to one on the same object, to the configured
 * alpha over the configured duration and curve, after an optional delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public class UICharactersGachaOpenRewardsStackEffectAlphaCanvasGroupEffect : UIAction
    {
        [SerializeField]
        private AnimationCurve uiEffecCurve = Constants.UIAnimationCurveConstants.LINEAR_CURVE;
        [SerializeField]
        private CanvasGroup uiEffecTarget = null;
        [SerializeField]
        private float uiEffecDelay = 0f;
        [SerializeField]
        private float uiEffecDuration = 1f;
        [SerializeField]
        private float uiEffecAlpha = 1f;

        protected override void Execution()
        {

            if (null == this.uiEffecTarget)
            {
                this.uiEffecTarget = GetComponent<CanvasGroup>();
            }
            if (null == this.uiEffecTarget)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiEffecTarget"), this);
                return;
            }

            var tween = (uiEffecTarget.DOFade(uiEffecAlpha, uiEffecDuration).SetEase(uiEffecCurve)).SetDelay(uiEffecDelay);
            // With no delay the tween is sent to its start and played, so its start state is
            // applied at once rather than on a later update.
            if (uiEffecDelay == 0f)
            {
                tween.Goto(0f, true);
            }
        }
    }

}
