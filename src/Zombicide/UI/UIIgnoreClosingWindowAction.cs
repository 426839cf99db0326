/*
 * Sets the IgnoreClosing flag on one window's controller to the inspector value, which writes into
 * that window's Settings; a missing manager or window makes it a no-op.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UIIgnoreClosingWindowAction : UIAction
	{
		[SerializeField] private UIWindowID _windowId;
		[SerializeField] private bool _ignoreClosing;

		protected override void Execution()
		{
			UIWindowsManager instance = UIWindowsManager.Instance;
			UIWindowComponent window = (null != instance) ? instance.GetWindow(_windowId) : null;
			if (null != window)
			{
				window.WindowController.IgnoreClosing = _ignoreClosing;
			}
		}
	}
}
