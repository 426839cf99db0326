/*
 * Play builds a DOTween sequence that tweens any chosen subset of a LayoutElement's minimum,
 * flexible and preferred sizes toward their targets in parallel, sharing one duration, delay and
 * ease. It fires onPlay at once and onComplete when the sequence ends; Stop kills the sequence
 * from the latest Play.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using DG.Tweening.Plugins.Core.PathCore;

namespace Selrolor.Zombicide.UI
{
    [RequireComponent(typeof(LayoutElement))]
    public class UILayoutElementChangeEffect : MonoBehaviour
    {
        [SerializeField] private LayoutElement layoutElement = null;
        [SerializeField] private float duration = 0;
        [SerializeField] private float delay = 0;
        [SerializeField] private Ease ease = Ease.Linear;
        [SerializeField] private bool setMinSize = false;
        [SerializeField] private Vector2 targetMinSize = Vector2.zero;
        [SerializeField] private bool setPreferredSize = false;
        [SerializeField] private Vector2 targetPreferredSize = Vector2.zero;
        [SerializeField] private bool setFlexibleSize = false;
        [SerializeField] private Vector2 targetFlexibleSize = Vector2.zero;
        [SerializeField] private UnityEvent onPlay = null;
        [SerializeField] private UnityEvent onComplete = null;

        /// <summary>
        /// Falls back to the LayoutElement that RequireComponent keeps on this object; Play relies
        /// on this having run.
        /// </summary>
        void Start()
        {
            if (null == layoutElement)
            {
                layoutElement = GetComponent<LayoutElement>();
            }
        }

        private Sequence sequence = null;

        public void Play()
        { 
            // The field keeps only the newest sequence, so Stop reaches the one built by the last
            // Play.
            sequence = DOTween.Sequence();

            if (setMinSize)
            {
                // Joined tweens run in parallel, each with the same delay, so all chosen sizes
                // start and end together.
                sequence.Join(layoutElement.DOMinSize(targetMinSize, duration).SetDelay(delay).SetEase(ease));
            }
            if (setFlexibleSize)
            {
                sequence.Join(layoutElement.DOFlexibleSize(targetFlexibleSize, duration).SetDelay(delay).SetEase(ease));
            }
            if (setPreferredSize)
            {
                sequence.Join(layoutElement.DOPreferredSize(targetPreferredSize, duration).SetDelay(delay).SetEase(ease));
            }

            onPlay.Invoke();
            sequence.OnComplete(() => { onComplete.Invoke(); });

        }

        public void Stop()
        {
            sequence.Kill();
        }


    }
}
