/*
 * When executed, tweens a transform, defaulting to this object's own, to a target position over
 * the configured duration and curve after an optional delay. The target is either the stored
 * vector itself or that vector added to the current position, in world or local space as chosen.
 */
using DG.Tweening;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public class UICharactersGachaOpenRewardsStackEffectMoveEffect : UIAction
    {
        public enum MovementType
        {
            Absolute,
            /// <summary>
            /// Adds the stored vector to the position read at execution time; a local position of
            /// (10, 0, 0) with vector (0, 5, 0) moves to (10, 5, 0).
            /// </summary>
            Relevant
        }
        public enum PositionType
        {
            Local,
            World,
        }

        [SerializeField]
        private AnimationCurve uiEffecCurve = Constants.UIAnimationCurveConstants.LINEAR_CURVE;
        [SerializeField]
        private Transform uiEffecTarget = null;
        [SerializeField]
        private float uiEffecDelay = 0f;
        [SerializeField]
        private float uiEffecDuration = 1f;
        [SerializeField]
        private MovementType uiEffecMovementType = MovementType.Absolute;
        [SerializeField]
        private Vector3 uiEffecPosition = Vector3.zero;
        [SerializeField]
        private PositionType uiEffecPositionType = PositionType.Local;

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

            var tween = ((uiEffecPositionType == PositionType.World) ? 
                uiEffecTarget.DOMove(((uiEffecMovementType == MovementType.Relevant) ? (uiEffecPosition + uiEffecTarget.position) : uiEffecPosition), uiEffecDuration) :
                uiEffecTarget.DOLocalMove(((uiEffecMovementType == MovementType.Relevant) ? (uiEffecPosition + uiEffecTarget.localPosition) : uiEffecPosition), uiEffecDuration)).SetEase(uiEffecCurve);
            tween.SetDelay(uiEffecDelay);
            // Zero delay: the tween is sent to its start and played, applying its start state at
            // once.
            if (uiEffecDelay == 0f)
            {
                tween.Goto(0f, true);
            }
        }
    }

}
