/*
 * Makes the window on this object start open only the first time it awakes during a run. Later
 * awakenings find its ID in UIOneTimeWindowsManager and set StartsAsOpen to false.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	[RequireComponent(typeof(UIWindowComponent))]
	public class UIStartWindowAsOpenOncePerGame : MonoBehaviour
	{
		private void Awake()
		{
			UIWindowComponent window = GetComponent<UIWindowComponent>();
			if (UIOneTimeWindowsManager.WasWindowSeen(window.Id))
			{
				window.WindowController.StartsAsOpen = false;
				return;
			}
			window.WindowController.StartsAsOpen = true;
			UIOneTimeWindowsManager.SetWindowAsSeen(window.Id);
		}
	}
}
