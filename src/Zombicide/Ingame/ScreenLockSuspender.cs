/*
 * Keeps the device screen awake while this component exists, and restores the system setting when
 * it is destroyed.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public class ScreenLockSuspender : MonoBehaviour
    {
        private void Awake()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        private void OnDestroy()
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
