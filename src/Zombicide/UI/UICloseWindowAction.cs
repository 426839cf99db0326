/*
 * Closes the single window chosen by _windowId through the windows manager, and does nothing when
 * no manager instance exists.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UICloseWindowAction : UIAction
	{
		[SerializeField] private UIWindowID _windowId;

		protected override void Execution()
		{
			UIWindowsManager instance = UIWindowsManager.Instance;
			if (null != instance)
			{
				instance.Close(_windowId);
			}
		}
	}
}
