/*
 * Animates the spinner image with DOTween: after a delay it rotates without end and fades in, and
 * on disable it pauses and resets to upright and fully transparent. OnEnable reruns Start, so each
 * show restarts the existing tweens, or creates them the first time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.AsyncOperations
{
    public class UIAsyncOperationSpin : MonoBehaviour
    {
        [SerializeField]
        private Image uiSpinImage;

        [SerializeField]
        private float uiSpinAnimationDelay = 1f;

        [SerializeField]
        private float uiSpinFadeDuration = 1;

        [SerializeField]
        private float uiSpinRotateDuration = 1;

        public UIAsyncOperationSpin() { }

        private void OnEnable()
        {
            // Before the first Start the image may still be unassigned; Unity's own Start call
            // then does the setup.
            if (uiSpinImage != null)
            {
                Start();
            }
        }

        private void OnDisable()
        {
            if (uiSpinImage != null)
            {
                uiSpinImage.transform.DOPause();
                uiSpinImage.transform.localRotation = Quaternion.identity;
                // Zero alpha makes the next show begin its fade from fully transparent.
                uiSpinImage.color = new Color(1, 1, 1, 0);
            }
        }

        private void Start()
        {
            if (!uiSpinImage)
                uiSpinImage = GetComponent<Image>();

            if (!uiSpinImage)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiSpinImage"), this);
            }

            if (null != uiSpinImage)
            {
                uiSpinImage.transform.localRotation = Quaternion.identity;
                uiSpinImage.color = new Color(1, 1, 1, 0);

                // DOTween.Restart returns how many tweens on this target it restarted; zero means
                // none exist yet, so each tween is created once and reused after that.
                if (DOTween.Restart(uiSpinImage.transform) == 0)
                {
                    // Turns to -360 degrees on Z with FastBeyond360, so the whole turn is kept,
                    // and loops forever (-1) once the delay has passed.
                    uiSpinImage.transform.DOLocalRotate(new Vector3(0, 0, -360), uiSpinRotateDuration, RotateMode.FastBeyond360).SetDelay(uiSpinAnimationDelay).SetLoops(-1);
                }

                if (DOTween.Restart(uiSpinImage) == 0)
                {
                    uiSpinImage.DOFade(1, uiSpinFadeDuration).SetDelay(uiSpinAnimationDelay);
                }
            }
        }
    }
}
