/*
 * Polls every frame until the windows manager reports a queued window, forces one dequeue, then
 * disables itself so it never fires again.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIForceDequingWindowAction: MonoBehaviour
    {
		private void Update()
		{
			UIWindowsManager instance = UIWindowsManager.Instance;
			if (null == instance || !instance.IsAnyQueued())
			{
				return;
			}
			instance.ForceDequing();
			base.enabled = false;
		}
	}
}
