/*
 * Shows a currency's count through a UITextCounterEffect, animating toward each new value and
 * raising gain, lose and change events. Installing new data sets resetOnNextRefresh, so the first
 * Refresh snaps the counter instead of animating it. Later Refresh calls run NotifyAboutChange and
 * then set the counter's target. IsTrackablePropertyChanged marks the view dirty, and
 * reactiveRefreshing decides whether a change counts now or waits until the flag is turned back
 * on.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Effects;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Currencies
{
	public sealed class UICurrencyCount : UIView<ICurrency>
	{
		public bool ReactiveRefreshing
		{
			get
			{
				return this.reactiveRefreshing;
			}
			set
			{
				this.reactiveRefreshing = value;
				// Turning reactive refreshing back on applies any change that arrived while it was
				// off.
				if (this.reactiveRefreshing && base.IsDirty)
				{
					this.RefreshOnlyWhenEnabledAndStarted();
				}
			}
		}

		protected override bool IsTrackablePropertyChanged(object sender, string propertyName)
		{
			// The change is always recorded, so it is not lost while refreshing is suspended.
			base.IsDirty = true;
			return this.reactiveRefreshing;
		}

		public UITextCounterEffect UITextCounterEffect
		{
			get
			{
				return this.uiTextCounterEffect;
			}
			set
			{
				if (value == this.uiTextCounterEffect)
				{
					return;
				}
				this.uiTextCounterEffect = value;
				this.Refresh();
			}
		}

		public override void Refresh()
		{
			if (this.UITextCounterEffect != null)
			{
				if (base.Data != null)
				{
					if (this.resetOnNextRefresh)
					{
						this.resetOnNextRefresh = false;
						this.UITextCounterEffect.Reset(base.Data.Count);
					}
					else
					{
						// Must run before TargetCount changes, because it compares the old target
						// with the new count.
						this.NotifyAboutChange();
						this.UITextCounterEffect.TargetCount = base.Data.Count;
					}
				}
				else
				{
					this.UITextCounterEffect.Reset(0);
				}
			}
		}

		protected override void OnInstall(ICurrency value)
		{
			this.resetOnNextRefresh = true;
			base.OnInstall(value);
		}

		protected override void Start()
		{
			if (this.uiTextCounterEffect == null)
			{
				this.uiTextCounterEffect = base.GetComponent<UITextCounterEffect>();
			}
			if (this.uiTextCounterEffect == null)
			{
				Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiTextCounterEffect"), this);
			}
			base.Start();
		}

		protected void NotifyAboutChange()
		{
			// For example, target 100 and count 150 fires onChange and then onGain; equal values
			// fire nothing.
			if (this.UITextCounterEffect.TargetCount == base.Data.Count)
			{
				return;
			}
			this.onChange.Invoke();
			if (this.UITextCounterEffect.TargetCount < base.Data.Count)
			{
				this.onGain.Invoke();
			}
			else
			{
				this.onLose.Invoke();
			}
		}

		[SerializeField]
		private UITextCounterEffect uiTextCounterEffect;

		[SerializeField]
		private UnityEvent onGain;

		[SerializeField]
		private UnityEvent onLose;

		[SerializeField]
		private UnityEvent onChange;

		[SerializeField]
		private bool reactiveRefreshing = true;

		private bool resetOnNextRefresh = true;
	}
}
