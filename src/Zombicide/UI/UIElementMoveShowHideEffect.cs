/*
 * Slides a RectTransform along one anchored axis, Y for up_down and X for right_left, between a
 * shown and a hidden coordinate using DOTween. Tweens are tagged with an id made of the instance
 * id plus a fixed suffix, so each call first kills only this object's running slide. Hide and Show
 * raise their events as soon as the slide starts, not when it ends. The instant variants snap the
 * position and then raise the same events.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class UIElementMoveShowHideEffect : MonoBehaviour
	{
		private string DotweenLabel
		{
			get
			{
				// Rebuilt on each access, but it stays the same string for the object's lifetime,
				// so Kill and SetId always match.
				return base.GetInstanceID() + "MOVE_SHOW_HIDE_EFFECT_";
			}
		}

		private void Awake()
		{
			if (null == this._rectTransform)
			{
				this._rectTransform = base.GetComponent<RectTransform>();
			}
		}

		public void Hide()
		{
			// Killing without completing leaves the element where it is, so the new slide starts
			// from there.
			DOTween.Kill(this.DotweenLabel, false);
			if (this._hideDirection == UIElementMoveShowHideEffect.HideDirection.up_down)
			{
				this._rectTransform.DOAnchorPosY(this._hiddenAnchoredPositoin, this._duration, false).SetEase(this._ease).SetId(this.DotweenLabel);
			}
			else
			{
				this._rectTransform.DOAnchorPosX(this._hiddenAnchoredPositoin, this._duration, false).SetEase(this._ease).SetId(this.DotweenLabel);
			}
			this._onHideEvent.Invoke();
		}

		public void Show()
		{
			DOTween.Kill(this.DotweenLabel, false);
			if (this._hideDirection == UIElementMoveShowHideEffect.HideDirection.up_down)
			{
				this._rectTransform.DOAnchorPosY(this._showedAnchoredPosition, this._duration, false).SetEase(this._ease).SetId(this.DotweenLabel);
			}
			else
			{
				this._rectTransform.DOAnchorPosX(this._showedAnchoredPosition, this._duration, false).SetEase(this._ease).SetId(this.DotweenLabel);
			}
			this._onShowEvent.Invoke();
		}

		public void InstantHide()
		{
			// Stops a running slide first so it cannot keep overwriting the snapped position.
			DOTween.Kill(this.DotweenLabel, false);
			if (this._hideDirection == UIElementMoveShowHideEffect.HideDirection.up_down)
			{
				// Only the chosen axis changes; the other anchored coordinate is kept, and z is
				// dropped when the value converts to Vector2.
				this._rectTransform.anchoredPosition = new Vector3(this._rectTransform.anchoredPosition.x, this._hiddenAnchoredPositoin, 0f);
			}
			else
			{
				this._rectTransform.anchoredPosition = new Vector3(this._hiddenAnchoredPositoin, this._rectTransform.anchoredPosition.y, 0f);
			}
			this._onHideEvent.Invoke();
		}

		public void InstantShow()
		{
			DOTween.Kill(this.DotweenLabel, false);
			if (this._hideDirection == UIElementMoveShowHideEffect.HideDirection.up_down)
			{
				this._rectTransform.anchoredPosition = new Vector3(this._rectTransform.anchoredPosition.x, this._showedAnchoredPosition, 0f);
			}
			else
			{
				this._rectTransform.anchoredPosition = new Vector3(this._showedAnchoredPosition, this._rectTransform.anchoredPosition.y, 0f);
			}
			this._onShowEvent.Invoke();
		}

		[SerializeField]
		private RectTransform _rectTransform;

		[SerializeField]
		private UIElementMoveShowHideEffect.HideDirection _hideDirection;

		[SerializeField]
		private float _showedAnchoredPosition;

		[SerializeField]
		private float _hiddenAnchoredPositoin;

		[SerializeField]
		private float _duration;

		[SerializeField]
		private UnityEvent _onShowEvent;

		[SerializeField]
		private UnityEvent _onHideEvent;

		[SerializeField]
		private Ease _ease = Ease.OutQuad;

		private enum HideDirection
		{
			up_down,
			right_left
		}
	}
}
