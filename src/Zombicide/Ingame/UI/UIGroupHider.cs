/*
 * Slides a RectTransform along one axis between its layout position and a set off-screen value.
 * Awake stores the starting coordinate on the chosen axis (y for up_down, x for right_left) before
 * any instant hide. Show therefore returns to the layout position even when the group starts
 * hidden. Hide and Show tween over _duration, while HideInstantly sets the position at once and
 * leaves the other axis unchanged.
 */
using UnityEngine;
using DG.Tweening;

namespace Selrolor.Zombicide.Ingame.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class UIGroupHider : MonoBehaviour
    {
        private enum HideDirection { up_down, right_left };

        [SerializeField]
        private RectTransform _rectTransform = null;
        [SerializeField]
        private HideDirection _hideDirection = HideDirection.up_down;
        /// <summary>
        /// Target coordinate on the chosen axis only; the other axis is never touched.
        /// </summary>
        [SerializeField]
        private float _outOfScreenAnchoredPositon;
        [SerializeField]
        private float _duration;
        [SerializeField]
        private bool _startHidden = false;

        /// <summary>
        /// Captured once in Awake, so layout changes made later are not picked up by Show.
        /// </summary>
        private float _originalPosition = 0;

        private void Awake()
        {
            if (null == _rectTransform)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            _originalPosition = _hideDirection == HideDirection.up_down ? _rectTransform.anchoredPosition.y : _rectTransform.anchoredPosition.x;

            if (_startHidden)
                HideInstantly();
        }

        public void Hide()
        {
            if (_hideDirection == HideDirection.up_down)
            {
                _rectTransform.DOAnchorPosY(_outOfScreenAnchoredPositon, _duration);
            }
            else
            {
                _rectTransform.DOAnchorPosX(_outOfScreenAnchoredPositon, _duration);
            }
        }

        public void HideInstantly()
        {
            Vector3 newPos = _rectTransform.anchoredPosition;
    
            if (_hideDirection == HideDirection.up_down)
            {
                newPos.y = _outOfScreenAnchoredPositon;
            }
            else
            {
                newPos.x = _outOfScreenAnchoredPositon;
            }

            _rectTransform.anchoredPosition = newPos;
        
        }

        public void Show()
        {
            if (_hideDirection == HideDirection.up_down)
            {
                _rectTransform.DOAnchorPosY(_originalPosition, _duration);
            }
            else
            {
                _rectTransform.DOAnchorPosX(_originalPosition, _duration);
            }
        }
    }
}
