/*
 * Keeps a dimming layer directly beneath the current window, unless that window is full screen.
 * Clicking the layer closes the current window unless it ignores closing. The window manager calls
 * Refresh after stack changes. Refresh restarts a coroutine that reads the manager's current and
 * previous windows and moves the layer in the hierarchy. The coroutine then shows the layer with
 * an alpha chosen by quality and transparency settings, or hides it. On high quality the alpha
 * changes through DOTween fades, and hiding waits for the fade before the image is disabled and
 * moved to the first sibling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI
{
    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(Button))]
    public class UIWindowsLockLayer : MonoBehaviour
    {
        /// <summary>
        /// Used both for fading in to the default alpha and for fading out to zero.
        /// </summary>
        private const float FADE_DURATION = 0.3f;
        /// <summary>
        /// Extra wait beyond the fade time, so the 0.3 second fade has finished before the image is
        /// disabled, after 0.4 seconds in total.
        /// </summary>
        private const float SAFTY_DELAY = 0.1f;
        /// <summary>
        /// Dim level used whenever the current window is not marked as a transparent lock layer.
        /// </summary>
        private const float LAYER_DEFAULT_ALPHA = 0.6f;

        [SerializeField]
        private Image _lockImage;
        [SerializeField]
        private Button _lockButton;

        /// <summary>
        /// Handle of the running refresh, kept so a newer Refresh can stop a fade-out that is still
        /// waiting.
        /// </summary>
        private Coroutine _refreshCorutine;
        /// <summary>
        /// Live fade tween; cleared on completion and killed before each refresh changes the alpha
        /// again.
        /// </summary>
        private Tweener _fadeTweener;

        private void Awake()
        {
            // Serialized references take priority; the components guaranteed by RequireComponent
            // are used only when the fields are empty.
            if (null == _lockImage)
            {
                _lockImage = GetComponent<Image>();
            }
            if (null == _lockButton)
            {
                _lockButton = GetComponent<Button>();
            }
            // Clicks on the dim area behind a popup close that popup.
            _lockButton.onClick.AddListener(CloseCurrentWindow);
            // Starts hidden until the first Refresh finds a window that needs it.
            _lockImage.enabled = false;
        }

        void CloseCurrentWindow()
        {
            UIWindowsManager manager = UIWindowsManager.Instance;
            // Does nothing without a manager or a current window, and leaves windows marked to
            // ignore closing open.
            if (null == manager || null == manager.CurrentWindow || manager.CurrentWindow.WindowController.IgnoreClosing)
            {
                return;
            }
            manager.Close(manager.CurrentWindow.Id);
        }

        /// <summary>
        /// Stops the previous refresh first so only the latest stack state is applied. While this
        /// object is inactive nothing starts, and the layer keeps its last state.
        /// </summary>
        public void Refresh()
        {
            if (_refreshCorutine != null)
            {
                StopCoroutine(_refreshCorutine);
            }
            if (isActiveAndEnabled)
            {
                _refreshCorutine = StartCoroutine(RefreshCorutine());
            }
        }

        /// <summary>
        /// The state is read once at the start. A refresh that is waiting on a fade is stopped by
        /// the next Refresh, so it never applies stale state.
        /// </summary>
        private IEnumerator RefreshCorutine()
        {
            UIWindowsManager manager = UIWindowsManager.Instance;
            if (null == manager) yield break;
            UIWindowComponent currentWindow = manager.CurrentWindow;
            UIWindowComponent previousWindow = manager.PreviousWindow;

            // Killing without completing leaves the alpha where the old fade stopped, and the new
            // fade continues from there.
            if (_fadeTweener != null)
            {
                _fadeTweener.Kill();
            }

            // turn off
            if (null == currentWindow || currentWindow.WindowController.IsFullScreen)
            {
                // An already visible layer is hidden in steps: the button is disabled at once so
                // clicks stop during the fade-out.
                if (_lockImage.isActiveAndEnabled)
                {
                    _lockButton.enabled = false;
                    if (previousWindow != null)
                    {
                        // During the fade the layer stays just below the window being closed. For
                        // example, with that window at index 4 the layer moves to 3.
                        _lockImage.transform.SetSiblingIndex(previousWindow.transform.GetSiblingIndex() - 1);
                    }
                    
                    if (QualityDefiner.IsHighQuality)
                    {
                        // DOFade starts from the current alpha, so a half-faded layer reaches zero
                        // over the same 0.3 seconds.
                        _fadeTweener = _lockImage.DOFade(0, FADE_DURATION).OnComplete(() => _fadeTweener = null);
                        yield return new WaitForSeconds(FADE_DURATION + SAFTY_DELAY);
                    }
                    _lockImage.enabled = false;
                    // Parking the hidden layer as first sibling keeps it behind every window in
                    // its parent.
                    _lockImage.transform.SetAsFirstSibling();
                }
                else
                {
                    // An image that is already off needs no fade; only the state is reset.
                    _lockImage.enabled = false;
                    _lockButton.enabled = false;
                    _lockImage.transform.SetAsFirstSibling();
                }
            }
            // turn on
            else if (null != currentWindow && !currentWindow.WindowController.IsFullScreen)
            {
                _lockImage.enabled = true;
                _lockButton.enabled = true;
                // Setting one index below the window leaves the layer directly beneath it, whether
                // it started above or below. For example, with the window at 5 the layer lands at
                // 4 or the window shifts to 6.
                if (_lockImage.transform.parent == currentWindow.transform.parent)
                {
                    _lockImage.transform.SetSiblingIndex(currentWindow.transform.GetSiblingIndex() - 1);
                }
                else
                {
                    // SetParent appends the layer as the last child. Inserting it at the window's
                    // index then pushes the window up by one; for example, a window at 3 moves to
                    // 4 with the layer at 3.
                    _lockImage.transform.SetParent(currentWindow.transform.parent);
                    _lockImage.transform.SetSiblingIndex(currentWindow.transform.GetSiblingIndex());
                }

                if (QualityDefiner.IsHighQuality)
                {
                    // Coming from a full-screen window, the alpha is set instantly, with no fade,
                    // to 0 for transparent windows or 0.6 otherwise.
                    if (null != previousWindow && previousWindow.WindowController.IsFullScreen)
                    {
                        _lockImage.color = new Color(
                            _lockImage.color.r,
                            _lockImage.color.g,
                            _lockImage.color.b,
                            currentWindow.WindowController.LockLayerTransparent ? 0f : LAYER_DEFAULT_ALPHA
                        );
                    }
                    else if (_lockImage.color.a < LAYER_DEFAULT_ALPHA
                        &&
                        !currentWindow.WindowController.LockLayerTransparent)
                    {
                        _lockImage.color = new Color(
                            _lockImage.color.r,
                            _lockImage.color.g,
                            _lockImage.color.b,
                            0
                        );
                        _fadeTweener = _lockImage.DOFade(LAYER_DEFAULT_ALPHA, FADE_DURATION).OnComplete(() => _fadeTweener = null);
                    }
                }
                else
                {
                    // Without high quality the alpha jumps straight to 0.6, and
                    // LockLayerTransparent is not consulted.
                    _lockImage.color = new Color(
                            _lockImage.color.r,
                            _lockImage.color.g,
                            _lockImage.color.b,
                            LAYER_DEFAULT_ALPHA
                        );
                }
                
            }
        }
    }
}
