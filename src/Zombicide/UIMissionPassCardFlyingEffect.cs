/*
 * Animates a reward card flying into its inside card for a mission-pass step, using DOTween. The
 * card pops out from an offset at zero scale, hops while growing to the centered scale, and
 * pauses. It then moves and scales onto the inside card whose order matches the step's rarity. A
 * restored step skips the animation and snaps to the target.
 */
using DG.Tweening;
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Selrolor.Zombicide
{
    public class UIMissionPassCardFlyingEffect : Selrolor.Zombicide.UI.UIAction<UIMissionPassStep>
    {
        [InjectOptional]
        private UIMissionPassInSideCards _insideCards;

        [SerializeField]
        private Vector3 _finalScale;

        [SerializeField]
        private Vector3 _centeredScale;

        [SerializeField]
        private Vector3 _startingOffset;

        [SerializeField]
        private Vector3 _jumpOffset;

        [SerializeField]
        private float _moveToCenterDuration = .5f;

        [SerializeField]
        private float _centerDelay = .5f;

        [SerializeField]
        private float _moveToTargetDuration = .5f;

        protected override void Execution()
        {
            // A default-valued step means there is nothing to animate. The inside cards component
            // is optional, and the effect is also skipped without it.
            if (Data.Equals(new UIMissionPassStep()) || null == _insideCards)
            {
                return;
            }
            var target = this._insideCards.GetCardWithOrder(Data.RarityItem.Order);
            if (null == target)
            {
                return;
            }

            if (Data.IsRestored)
            {
                // Snaps to the target after 0.05 s instead of playing the fly-in.
                DOVirtual.DelayedCall(0.05f, () => { this.transform.position = target.transform.position; });
                return;
            }

            // The chain runs in order: the center tween completes, then _centerDelay seconds pass,
            // then the move to the target starts.
            this.MoveToCenter(() =>
            {
                DOVirtual.DelayedCall(this._centerDelay, () => 
                {
                    this.MoveToTarget(target.transform);
                });
            });
        }

        protected void MoveToCenter(System.Action onFinish)
        {
            // The starting offset is scaled by the card's current local scale before that scale is
            // set to zero.
            this.transform.position += Vector3.Scale(_startingOffset, this.transform.localScale);
            this.transform.localScale = Vector3.zero;
            // Two Yoyo loops of half the duration move out by _jumpOffset and back again. With
            // 0.5, that is 0.25 s up and 0.25 s down, ending where the hop began.
            this.transform.DOMove(this.transform.position + _jumpOffset, this._moveToCenterDuration / 2).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo);
            // onFinish runs when the scale tween ends, which takes the same total time as the hop.
            this.transform.DOScale(_centeredScale, _moveToCenterDuration).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                onFinish?.Invoke();
            });
        }

        protected void MoveToTarget(Transform target)
        {
            // Scale and move share the same duration and ease, so they finish together.
            this.transform.DOScale(_finalScale, _moveToTargetDuration).SetEase(Ease.InOutQuad);
            this.transform.DOMove(target.position, _moveToTargetDuration).SetEase(Ease.InOutQuad);
        }
    }
}
