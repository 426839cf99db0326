/*
 * Sets the tutorial trigger once no UI window is open or queued, and keeps it in step with the
 * window manager. A coroutine waits for the manager singleton to exist and finish initializing,
 * then subscribes to its state event and evaluates once.
 */
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when all UIWindows are closed. </summary>
    public sealed class UITutorialCustomTriggerAllWindowsClosed : UITutorialCustomTrigger
    {
        private UIWindowsManager uiWindowsManager = default;

        private void OnWindowsManagerStateUpdated()
        {
            // Queued windows count as open, so a window about to appear keeps the trigger off.
            var isAnyUIWindowOpened = this.uiWindowsManager.IsAnyOpened() || this.uiWindowsManager.IsAnyQueued();
            this.IsTriggered = !isAnyUIWindowOpened;
        }

        private IEnumerator Start()
        {
            while (UIWindowsManager.Instance == null)
            {
                yield return null;
            }

            while (!UIWindowsManager.Instance.IsInitialized)
            {
                yield return null;
            }

            this.uiWindowsManager = UIWindowsManager.Instance;
            this.uiWindowsManager.StateUpdated += this.OnWindowsManagerStateUpdated;

            // Evaluates at once, because if every window is already closed the manager may fire no
            // event.
            this.OnWindowsManagerStateUpdated();
        }

        private void OnDestroy()
        {
            if (this.uiWindowsManager != null)
            {
                this.uiWindowsManager.StateUpdated -= this.OnWindowsManagerStateUpdated;
                this.uiWindowsManager = null;
            }
        }
    }
}
