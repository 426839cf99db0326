/*
 * Shows and hides the tutorial overlay image. Enable starts the image clear and plays the DOTween
 * animation unless transparent is set, in which case the image stays enabled but invisible.
 * Disable hides the image and rewinds the animation, so the next play starts from the beginning.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialLayerOverlay : MonoBehaviour
    {
        [SerializeField]
        private Image _image;

        [SerializeField]
        private DOTweenAnimation _animation;

        [SerializeField]
        private Color _overlayColor;

        public void Enable(bool transparent = false)
        {
            if (_image != null)
            {
                _image.enabled = true;
                _image.color = Color.clear;
            }

            if (!transparent && _animation != null)
            {
                _animation.DOPlay();
            }
        }

        public void Disable()
        {
            if (_image != null)
            {
                _image.enabled = false;
            }

            if (_animation != null)
            {
                _animation.DORewind();
            }
        }
    }
}
