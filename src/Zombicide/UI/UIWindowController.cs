/*
 * Drives one window's visible state from its settings. Open and Enable activate the object and
 * play an animation. Close and Disable block input, play an animation, and deactivate the object
 * only in the callback. OpenThruComponent and CloseThruComponenet change nothing themselves; they
 * pass the window ID to whoever set OnOpenThruComponent or OnCloseThruComponent. Init must run
 * before any transition, because the transitions use the CanvasGroup it finds or adds.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
	public class UIWindowController
	{
		private readonly UIWindowComponent _parent;
		private readonly Settings _settings;
		private readonly Events _events;
		private readonly UIWindowsAnimation _animations;
		private CanvasGroup _canvasGroup;
		
		/// <summary>
		/// Set by a subscriber to receive open requests made through the window component; with
		/// none set, those requests do nothing.
		/// </summary>
		public Action<UIWindowID> OnOpenThruComponent;
		public Action<UIWindowID> OnCloseThruComponent;
		
		public UIWindowController(UIWindowComponent parent, Settings settings, Events events)
		{
			Id = parent.Id;
			_parent = parent;
			_settings = settings;
			_events = events;
			_animations = new UIWindowsAnimation();
		}

		public UIWindowID Id { get; private set; }

		public bool IsAlwaysOnTop => _settings.KeepOnTop;

		/// <summary>
		/// Uses Unity's object truth test, so a destroyed parent reads as not enabled; an inactive
		/// ancestor also makes this false.
		/// </summary>
		public bool IsEnabled => _parent && _parent.gameObject.activeInHierarchy;

		public bool IsFullScreen => _settings.IsFullScreen;

		public bool StartsAsOpen
		{
			// StartsAsOpen and IgnoreClosing write into the Settings instance handed over by the
			// component, so the component and controller see the same change.
			get => _settings.StartsAsOpen;
			set => _settings.StartsAsOpen = value;
		}

		public bool IgnoreClosing
		{
			get => _settings.IgnoreClosing;
			set => _settings.IgnoreClosing = value;
		}

		public bool AutoCloseWhenCovered => _settings.AutoCloseWhenCovered;

		public bool LockLayerTransparent =>_settings.LockLayerTransparent;

		public bool IsDumbWindow => _settings.IsDumbWindow;

		public bool IsOverlay => _settings.IsOverlay;

		public UIWindowComponent Parent=> _parent;

		public CanvasGroup CanvasGroup => _canvasGroup;

		public void Init()
		{
			_canvasGroup = _parent.GetComponent<CanvasGroup>();
			if (!_canvasGroup)
			{
				_canvasGroup = _parent.gameObject.AddComponent<CanvasGroup>();
			}
		}

		public void OpenThruComponent()
		{
			if (this.OnOpenThruComponent != null)
			{
				this.OnOpenThruComponent(this.Id);
			}
		}

		public void CloseThruComponenet()
		{
			if (this.OnCloseThruComponent != null)
			{
				this.OnCloseThruComponent(this.Id);
			}
		}

		public void Open()
		{
			// A missing component, or a window object at the root with no parent transform, is
			// skipped; every transition applies the same guard.
			if (null == this._parent || !this._parent.transform.parent)
			{
				return;
			}
			this._parent.gameObject.SetActive(true);
			// Restores input in case Open interrupts a Close or Disable that had turned raycasts
			// off.
			this._canvasGroup.blocksRaycasts = true;
			this._animations.Play(this._parent.transform, this._settings.OpenAnimation, null);
			this._events.OnOpen.Invoke();
		}

		public void Close()
		{
			if (null == this._parent || !this._parent.transform.parent)
			{
				return;
			}
			// Closing a window that is already inactive plays no animation and fires no OnClose.
			if (!this.IsEnabled)
			{
				return;
			}
			this._canvasGroup.blocksRaycasts = false;
			// CloseWindow is handed to the animation as its callback, so deactivation and OnClose
			// happen there rather than here.
			this._animations.Play(this._parent.transform, this._settings.CloseAnimation, new Action(this.CloseWindow));
		}

		private void CloseWindow()
		{
			if (null == this._parent || !this._parent.transform.parent)
			{
				return;
			}
			// Raycasts are turned back on before deactivating, so a later Enable, which does not
			// touch raycasts, starts with input on.
			this._canvasGroup.blocksRaycasts = true;
			this._parent.gameObject.SetActive(false);
			this._events.OnClose.Invoke();
		}

		public void Enable()
		{
			if (null == this._parent || !this._parent.transform.parent)
			{
				return;
			}
			this._parent.gameObject.SetActive(true);
			this._animations.Play(this._parent.transform, this._settings.ShowAnimation, null);
			this._events.OnShow.Invoke();
		}

		/// <summary>
		/// Unlike Close, Disable does not check IsEnabled before playing the hide animation.
		/// </summary>
		public void Disable()
		{
			if (null == this._parent || !this._parent.transform.parent)
			{
				return;
			}
			this._canvasGroup.blocksRaycasts = false;
			this._animations.Play(this._parent.transform, this._settings.HideAnimation, new Action(this.DisableWindow));
		}

		private void DisableWindow()
		{
			if (null == this._parent || !this._parent.transform.parent)
			{
				return;
			}
			this._canvasGroup.blocksRaycasts = true;
			this._parent.gameObject.SetActive(false);
			this._events.OnHide.Invoke();
		}

		/// <summary>
		/// Per-window flags and four animations edited in the inspector. The controller reads most
		/// flags through its properties and can change StartsAsOpen and IgnoreClosing at runtime.
		/// </summary>
		[Serializable]
		public class Settings
		{
			[Tooltip("When selected window will not influence stack, nothing will hide behind")]
			public bool IsOverlay;
			public bool LockLayerTransparent;
			[Tooltip("When selected window when opened will be kept on top of others")]
			public bool KeepOnTop;
			[Tooltip("Select when window should be automaticly opened on start")]
			public bool StartsAsOpen;
			[Tooltip("Window can be close only manualy")]
			public bool IgnoreClosing;
			[Tooltip("Window will be closed when new window opened on top")]
			public bool AutoCloseWhenCovered;
			[Tooltip("Will be just opened and won't be part of controlled stack. No locking layers for this window.")]
			public bool IsDumbWindow;
			public UIWindowAnimation OpenAnimation;
			public UIWindowAnimation CloseAnimation;
			public UIWindowAnimation ShowAnimation;
			public UIWindowAnimation HideAnimation;
			public bool IsFullScreen = true;
		}

		/// <summary>
		/// OnOpen and OnShow fire right after their animations start; OnClose and OnHide fire from
		/// the animation callbacks.
		/// </summary>
		[Serializable]
		public class Events
		{
			public UnityEvent OnOpen;
			public UnityEvent OnClose;
			public UnityEvent OnShow;
			public UnityEvent OnHide;
		}
	}
}
