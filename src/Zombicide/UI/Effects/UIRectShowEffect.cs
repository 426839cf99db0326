/*
 * Each time the object is enabled, snaps its transform to zero scale and tweens it back to one
 * after the configured delay, using a DOTween sequence.
 */
using UnityEngine;
using DG.Tweening;

namespace Selrolor.Zombicide.UI.Effects
{
    public class UIRectShowEffect : MonoBehaviour
    {
        [SerializeField] private float _delay = 0;
        [SerializeField] private float _duration = 0.4f;
        [SerializeField] private Ease _ease = Ease.OutQuad;

        private string DotweenLabel
        {
            get
            {
                return GetInstanceID() + "RECT_SHOW_EFFECT_";
            }
        }

        private void OnEnable()
        {
            // Kills any sequence left from an earlier enable, found by the per-instance id, so two
            // sequences never drive the scale at once.
            DOTween.Kill(DotweenLabel);
            transform.localScale = Vector3.zero;

            var sequence = DOTween.Sequence();

            sequence.AppendInterval(_delay)
                .Append(transform.DOScale(new Vector3(1, 1, 1), _duration).SetEase(_ease))
                .SetId(DotweenLabel);
        }
    }
}
