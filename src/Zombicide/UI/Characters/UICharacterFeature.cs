/*
 * Animates one floating text label. Show resets the position and scale, fades the canvas group in,
 * grows the label from 0.7 scale and drifts it 40 units up over two seconds. After 1.5 seconds it
 * calls Hide, which fades the label out and shrinks it back to 0.7. Awake must run before Show,
 * because it caches both components, hides the label and records the start position that Show
 * returns to.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Characters
{
    [RequireComponent(typeof(Text))]
    [RequireComponent(typeof(CanvasGroup))]
    public class UICharacterFeature : MonoBehaviour
    {
        #region Fields

        private Text _text;
        private CanvasGroup _canvasGroup;
        private Vector3 _origLocalPosition;

        private const float SHOW_DURATION = 0.5f;
        private const float STAY_DURATION = 1f;
        private const float HIDE_DURATION = 0.5f;
        private const float MOVEMENT_UP = 40f;
        private const float INIT_SCALE = 0.7f;

        #endregion

        #region Unity events

        private void Awake()
        {
            _text = GetComponent<Text>();
            _canvasGroup = GetComponent<CanvasGroup>();

            _canvasGroup.alpha = 0.0f;

            // Recorded once, so repeated Show calls restart from the same spot instead of stacking
            // the upward drift.
            _origLocalPosition = transform.localPosition;
        }

        #endregion

        #region Public methods

        public void Show(string text)
        {
            transform.localPosition = _origLocalPosition;
            transform.localScale = Vector3.one;

            _text.text = text;
            DOTween.To(() => { return _canvasGroup.alpha; }, a => { _canvasGroup.alpha = a; }, 1.0f, SHOW_DURATION);
            // From() turns the tween around, so it starts at 0.7 and ends at the unit scale set
            // just above.
            transform.DOScale(INIT_SCALE, SHOW_DURATION).From().SetEase(Ease.InOutCubic);
            transform.DOLocalMoveY(transform.localPosition.y + MOVEMENT_UP, SHOW_DURATION+STAY_DURATION+HIDE_DURATION);

            // Fires 1.5 seconds in, which leaves the last 0.5 seconds of the 2 second drift for
            // the fade-out.
            DOVirtual.DelayedCall(SHOW_DURATION+STAY_DURATION, Hide);
        }

        public void Hide()
        {
            DOTween.To(() => { return _canvasGroup.alpha; }, a => { _canvasGroup.alpha = a; }, 0.0f, HIDE_DURATION);
            transform.DOScale(INIT_SCALE, HIDE_DURATION).SetEase(Ease.InOutCubic);
        }

        #endregion
    }
}
