/*
 * Makes an image blink while the object is enabled: it starts opaque black and fades to
 * transparent and back endlessly, each leg taking _duration seconds; disabling kills the tween
 * without completing it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide
{
    public class BlinkWarning : MonoBehaviour
    {
        [SerializeField]
        private Image _image;

        [SerializeField]
        private float _duration;

        private void OnEnable()
        {
            if (_image != null)
            {
                _image.color = new Color(0, 0, 0, 1f);
                _image.DOFade(0,_duration).SetLoops(-1, LoopType.Yoyo);
            }
        }

        private void OnDisable()
        {
            DOTween.Kill(_image, false);
        }
    }
}
