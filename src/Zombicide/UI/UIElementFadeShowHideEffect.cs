/*
 * Fades a CanvasGroup's alpha between shown and hidden values with DOTween. Each tween carries an
 * id built from the instance id plus a fixed label, so starting a fade kills only this object's
 * running fade. Because the kill does not complete the old tween, the new tween continues from the
 * current alpha. Show raises its event before fading in, while Hide raises its event when its
 * tween is killed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
	[RequireComponent(typeof(CanvasGroup))]
	public class UIElementFadeShowHideEffect : MonoBehaviour
	{
		private void Awake()
		{
			// RequireComponent guarantees there is a CanvasGroup to fall back on.
			if (null == this._fadingCanvasGroup)
			{
				this._fadingCanvasGroup = base.GetComponent<CanvasGroup>();
			}
		}

		public void Hide()
		{
			DOTween.Kill(base.GetInstanceID() + "fade_show_hide_effect", false);
			DOTween.To(() => this._fadingCanvasGroup.alpha, delegate(float a)
			{
				this._fadingCanvasGroup.alpha = a;
			}, this._hiddenAlpha, this._hideDuration).SetEase(this._ease).OnKill(delegate
			{
				this._onHideEvent.Invoke();
			}).SetId(base.GetInstanceID() + "fade_show_hide_effect");
		}

		public void Show()
		{
			DOTween.Kill(base.GetInstanceID() + "fade_show_hide_effect", false);
			this._onShowEvent.Invoke();
			DOTween.To(() => this._fadingCanvasGroup.alpha, delegate(float a)
			{
				this._fadingCanvasGroup.alpha = a;
			}, this._shownAlpha, this._showDuration).SetEase(this._ease).SetId(base.GetInstanceID() + "fade_show_hide_effect");
		}

		public void InstantHide()
		{
			this._fadingCanvasGroup.alpha = this._hiddenAlpha;
			this._onHideEvent.Invoke();
		}

		public void InstantShow()
		{
			this._fadingCanvasGroup.alpha = this._shownAlpha;
			this._onShowEvent.Invoke();
		}

		private const string DOTWEEN_LABEL = "fade_show_hide_effect";

		[SerializeField]
		private CanvasGroup _fadingCanvasGroup;

		[SerializeField]
		private float _showDuration;

		[SerializeField]
		private float _hideDuration;

		[SerializeField]
		private float _shownAlpha = 1f;

		[SerializeField]
		private float _hiddenAlpha;

		[SerializeField]
		private UnityEvent _onShowEvent;

		[SerializeField]
		private UnityEvent _onHideEvent;

		[SerializeField]
		private Ease _ease = Ease.OutQuad;
	}
}
