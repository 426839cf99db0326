/*
 * Lifts a UI target out of its layout into this object, leaving a placeholder in its slot; a
 * target that is not a RectTransform gets a faked button over its screen position instead. Enable
 * stops any running pass, calls Disable to put back the previous element, then starts a coroutine
 * that waits one frame and tracks the placeholder or world target every frame until stopped.
 * Disable copies the placeholder's layout back onto the element and destroys the placeholder.
 * ScreenPosition relies on the canvas RectTransform cached in Start.
 */
using Selrolor.Zombicide.Ingame.UI;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialLayerHiglightElement : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _fakedWorldButton;

        private Button _fakedButton;
        private RectTransform _canvasRect;
        private RectTransform _displayedElement;
        /// <summary>
        /// Empty object that keeps the lifted element's parent, sibling slot, rect values and
        /// LayoutElement, so the layout keeps its shape; it is both the spot to follow and the spot
        /// to restore to.
        /// </summary>
        private RectTransform _placeHolder;
        private Coroutine _enableCoroutine;

        private void Start()
        {
            var canvas = GetComponentInParent<Canvas>();
            _canvasRect = canvas != null ? canvas.GetComponent<RectTransform>() : null;

            if (_fakedWorldButton != null)
            {
                _fakedWorldButton.gameObject.SetActive(false);
            }

            _fakedButton = _fakedWorldButton != null ? _fakedWorldButton.GetComponent<Button>() : null;
        }

        public void Enable(Transform target)
        {
            if (_enableCoroutine != null)
            {
                StopCoroutine(_enableCoroutine);
                _enableCoroutine = null;
            }

            Disable();

            if (null == target)
            {
                return;
            }

            _enableCoroutine = StartCoroutine(EnableCoroutine(target));
        }

        private IEnumerator EnableCoroutine(Transform target)
        {
            yield return null;

            if (target is RectTransform)
            {
                _displayedElement = target as RectTransform;

                var newGO = new GameObject();
                _placeHolder = newGO.AddComponent<RectTransform>();

                // The placeholder takes the element's parent and sibling index before the element
                // is moved, so it fills the same slot.
                CopyRectTransform(_displayedElement, _placeHolder);

                // Copying the LayoutElement makes layout groups size the placeholder as they sized
                // the element.
                var layoutElement = _displayedElement.GetComponent<LayoutElement>();
                if (layoutElement != null)
                {
                    var cooyLayoutElement = _placeHolder.gameObject.AddComponent<LayoutElement>();
                    CopyLayoutElement(layoutElement, cooyLayoutElement);

                }
                _displayedElement.SetParent(transform);

                while (true)
                {

                    yield return null;
                    _displayedElement.position = _placeHolder.position;
                    // With a canvas, the placeholder's world scale is divided by the canvas x
                    // scale: lossyScale 0.5 under a canvas scaled 0.5 gives localScale 1. Without
                    // a canvas, the placeholder's local scale is used.
                    _displayedElement.localScale = _canvasRect != null ? _placeHolder.lossyScale * (1 / _canvasRect.localScale.x) : _placeHolder.localScale;
                }
            }
            else if (_fakedWorldButton != null && _fakedButton != null)
            {
                // World targets: the faked button is sized from the Collider2D, if there is one,
                // and placed at the target's projected canvas position.
                var collider = target.GetComponent<Collider2D>();
                if (collider != null)
                {
                    _fakedWorldButton.sizeDelta = ElemtnSize(collider);
                }

                var localPos = ScreenPosition(target.position);
                _fakedWorldButton.gameObject.SetActive(true);
                _fakedWorldButton.localPosition = localPos;
                // Clearing first leaves a single forwarder, which invokes the target Button's
                // onClick on each click.
                _fakedButton.onClick.RemoveAllListeners();
                _fakedButton.onClick.AddListener(target.GetComponent<Button>().onClick.Invoke);

                var lastScale = target.localScale;

                while (true)
                {
                    yield return null;

                    _fakedWorldButton.localPosition = ScreenPosition(target.position);

                    // Size is recomputed only after the target's scale changes; position is
                    // updated every frame.
                    if (target.localScale != lastScale && collider != null)
                    {
                        lastScale = target.localScale;
                        _fakedWorldButton.sizeDelta = ElemtnSize(collider);
                    }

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

            if (_fakedWorldButton != null)
            {
                _fakedWorldButton.gameObject.SetActive(false);
            }

            if (_fakedButton != null)
            {
                _fakedButton.onClick.RemoveAllListeners();
            }

            if (null == _displayedElement)
            {
                return;
            }

            // With no placeholder there is no slot to restore to, so the element itself is
            // destroyed.
            if (null == _placeHolder)
            {
                DestroyImmediate(_displayedElement.gameObject);
            }
            else
            {
                // Copy back before destroying, since the placeholder holds the element's former
                // parent, sibling index and rect values.
                CopyRectTransform(_placeHolder, _displayedElement);
                DestroyImmediate(_placeHolder.gameObject);
            }

            _displayedElement = null;
        }

        private void CopyRectTransform(RectTransform from, RectTransform to)
        {
            // Parent is set first so the sibling index and local values that follow apply within
            // the new parent.
            to.transform.SetParent(from.parent);
            to.transform.SetSiblingIndex(from.GetSiblingIndex());
            to.anchorMax = from.anchorMax;
            to.anchorMin = from.anchorMin;
            to.sizeDelta = from.sizeDelta;
            to.transform.localScale = from.transform.localScale;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localPosition = from.transform.localPosition;
            to.anchoredPosition = from.anchoredPosition;
            to.pivot = from.pivot;
        }

        private void CopyLayoutElement(LayoutElement from, LayoutElement to)
        {
            to.ignoreLayout = from.ignoreLayout;
            to.minWidth = from.minWidth;
            to.minHeight = from.minHeight;
            to.preferredWidth = from.preferredWidth;
            to.preferredHeight = from.preferredHeight;
            to.flexibleWidth = from.flexibleWidth;
            to.flexibleHeight = from.flexibleHeight;
        }

        /// <summary>
        /// Maps a world point to canvas-local coordinates centred on the canvas: viewport (0.75,
        /// 0.5) on a 1920x1080 canvas gives (480, 0).
        /// </summary>
        private Vector2 ScreenPosition(Vector3 targetPos)
        {
            Vector3 viewportPos = Camera.main.WorldToViewportPoint(targetPos);

            return new Vector2((viewportPos.x * _canvasRect.sizeDelta.x) - (_canvasRect.sizeDelta.x * 0.5f),
                               (viewportPos.y * _canvasRect.sizeDelta.y) - (_canvasRect.sizeDelta.y * 0.5f));
        }

        /// <summary>
        /// Projects the bounds' max and min corners and subtracts them: corners at (100, 50) and
        /// (-100, -50) give a size of (200, 100).
        /// </summary>
        private Vector2 ElemtnSize(Collider2D worldCollider)
        {
            var topLeft = ScreenPosition(worldCollider.bounds.max);
            var bottomRight = ScreenPosition(worldCollider.bounds.min);
            var width = topLeft.x - bottomRight.x;
            var height = topLeft.y - bottomRight.y;

            return new Vector2(width, height);
        }
    }
}
