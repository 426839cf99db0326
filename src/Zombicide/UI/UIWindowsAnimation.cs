/*
 * Plays the open and close scale animations of a window with DOTween. Play either runs one eased
 * scale tween on the target or, when animation is skipped, calls the callback at once. One
 * instance keeps at most one live tween: starting a new one kills the old one. The callback runs
 * when the tween completes.
 */
using UnityEngine;
using DG.Tweening;
using System;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI
{
	public class UIWindowsAnimation
	{
		public const float ANIMATION_DURATION = 0.3f;

		private Tweener _currentTween = null;

		public void Play(Transform target, UIWindowAnimation animation, Action callback = null)
		{
			// Low quality, a missing target or the none animation all skip animating. The callback
			// still runs at once, so callers waiting for it continue the same way as after a
			// tween.
			if (!QualityDefiner.IsHighQuality 
				|| null == target 
				|| UIWindowAnimation.none == animation)
			{
				callback?.Invoke();
                return;
			}

            // DOTween's Kill does not complete the tween by default, so the killed tween's
            // OnComplete, and the callback it carried, does not run.
            if (null != _currentTween)
            {
                _currentTween.Kill();
            }

            switch (animation)
			{
				case UIWindowAnimation.scaleUp:
                    // The scale is reset to zero first so the window always grows from nothing to
                    // full size over 0.3 seconds, even if it was part-way through a shrink.
                    target.transform.localScale = Vector3.zero;
					_currentTween = target.DOScale(1, ANIMATION_DURATION)
                        .SetEase(Ease.OutQuart)
                        .OnComplete(() => CallCallback(callback));
                    break;
                case UIWindowAnimation.scaleDown:
                    // Shrinks from whatever scale the target has now, so a window interrupted
                    // while growing closes from its partial size.
                    _currentTween = target.DOScale(0, ANIMATION_DURATION)
                        .SetEase(Ease.InQuart)
                        .OnComplete(() => CallCallback(callback));
                    break;
            }
		}

        private void CallCallback(Action callback)
        {
            // The field is cleared before the callback so a finished tween is not killed later. It
            // is cleared first because the callback may call Play again and store a new tween.
            _currentTween = null;
            callback?.Invoke();
        }
	}
}
