/*
 * Closes every window through the windows manager, passing the inspector force and dequeue flags,
 * and does nothing when no manager exists.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UICloseAllWindowsAction : UIAction
	{
		[SerializeField] private bool dequeue;
		[SerializeField] private bool force;

		protected override void Execution()
		{
			UIWindowsManager instance = UIWindowsManager.Instance;
			if (null != instance)
			{
				instance.CloseAll(force, dequeue, false);
			}
		}
	}
}
