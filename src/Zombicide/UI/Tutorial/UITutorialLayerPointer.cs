/*
 * Puts the step's pointer prefab on a target. Enable cancels any earlier pass and starts a
 * coroutine that waits one frame and replaces any existing pointer with a new instance. When
 * setAutomaticly is set, the pointer follows the target every frame: at the centre of its rect for
 * UI targets, at its camera-projected canvas position otherwise. Without setAutomaticly the
 * pointer stays at this object's origin. Disable stops the coroutine and destroys the pointer.
 */
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialLayerPointer : MonoBehaviour
    {
        private UITutorialPointer _pointer;
        private RectTransform _canvasRect;
        private Coroutine _enableCoroutine;

        private void Start()
        {
            var canvas = GetComponentInParent<Canvas>();
            _canvasRect = canvas != null ? canvas.GetComponent<RectTransform>() : null;
        }

        public void Enable(UITutorialStep tutorialStep, Transform target)
        {
            if (_enableCoroutine != null)
            {
                StopCoroutine(_enableCoroutine);
                _enableCoroutine = null;
            }

            if (null == target)
            {
                return;
            }

            _enableCoroutine = StartCoroutine(EnableCoroutine(tutorialStep, target));
        }

        private IEnumerator EnableCoroutine(UITutorialStep tutorialStep, Transform target)
        {
            yield return null;

            // A step without a pointer prefab shows nothing, and any old pointer is left in place.
            if (null == tutorialStep || null == tutorialStep.pointerPrefab)
            {
                yield break;
            }

            if (_pointer != null)
            {
                Destroy(_pointer.gameObject);
            }

            _pointer = Instantiate(tutorialStep.pointerPrefab, transform, false);
            _pointer.transform.localPosition = Vector3.zero;
            _pointer.transform.localScale = Vector3.one;

            var rect = target != null ? target.GetComponent<RectTransform>() : null;

            if (tutorialStep.setAutomaticly && target != null)
            {
                if (rect != null)
                {
                    // Rotation by the step's angle around z is applied only to RectTransform
                    // targets.
                    _pointer.transform.position = target.TransformPoint(rect.rect.center);
                    _pointer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, tutorialStep.angle));
                }
                else
                {
                    _pointer.transform.localPosition = ScreenPosition(target.position);
                }
            }

            // Runs until Enable or Disable stops the coroutine.
            while (tutorialStep.setAutomaticly)
            {
                yield return null;

                if (rect != null)
                {
                    _pointer.transform.position = target.TransformPoint(rect.rect.center);
                }
                else
                {
                    _pointer.transform.localPosition = ScreenPosition(target.position);
                }
            }
        }

        public void Disable()
        {
            if (_enableCoroutine != null)
            {
                StopCoroutine(_enableCoroutine);
                _enableCoroutine = null;
            }

            if (_pointer != null)
            {
                Destroy(_pointer.gameObject);
            }
        }

        /// <summary>
        /// Same mapping as the highlight layer: viewport (0.75, 0.5) on a 1920x1080 canvas gives
        /// (480, 0).
        /// </summary>
        private Vector2 ScreenPosition(Vector3 targetPos)
        {
            Vector3 viewportPos = Camera.main.WorldToViewportPoint(targetPos);

            return new Vector2((viewportPos.x * _canvasRect.sizeDelta.x) - (_canvasRect.sizeDelta.x * 0.5f),
                               (viewportPos.y * _canvasRect.sizeDelta.y) - (_canvasRect.sizeDelta.y * 0.5f));
        }
    }
}
