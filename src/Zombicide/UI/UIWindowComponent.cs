/*
 * Scene-side face of a window that holds its ID and inspector settings and builds one
 * UIWindowController from them. Open and Close only raise the controller's through-component
 * callbacks, and Enqueue asks the windows manager to queue this ID, rejecting when no manager
 * exists.
 */
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UIWindowComponent : MonoBehaviour
	{
		[SerializeField] private UIWindowID _id;
		[SerializeField] private UIWindowController.Settings _settings;
		[SerializeField] private UIWindowController.Events _events;
		private UIWindowController _controller;
		
		public UIWindowID Id => _id;

		/// <summary>
		/// Built lazily on first access, so code that reads it before Awake still gets the same
		/// controller.
		/// </summary>
		public UIWindowController WindowController => _controller ?? (_controller = new UIWindowController(this, _settings, _events));

		private void Awake()
		{
			WindowController.Init();
		}

		public void Open()
		{
			WindowController.OpenThruComponent();
		}

		public void Close()
		{
			WindowController.CloseThruComponenet();
		}

		public IPromise<UIWindowComponent> Enqueue()
		{
			UIWindowsManager instance = UIWindowsManager.Instance;
			if (null == instance)
			{
				return Promise<UIWindowComponent>.Rejected(new System.InvalidOperationException("Windows manager is not defined"));
			}
			return instance.Enqueue(_id);
		}
	}
}
