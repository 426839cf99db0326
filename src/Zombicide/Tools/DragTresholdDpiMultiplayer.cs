/*
 * Scales the event system's drag threshold by screen density relative to a 160 dpi baseline, once
 * at start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Selrolor.Zombicide.Tools
{
    public class DragTresholdDpiMultiplayer : MonoBehaviour
    {
        void Start()
        {
            EventSystem current = EventSystem.current;
            if (current == null)
                return;
            int pivot = current.pixelDragThreshold;
            // At 320 dpi a threshold of 10 becomes 20; Max keeps the original when dpi is below
            // 160 or reported as 0.
            current.pixelDragThreshold = Mathf.Max(pivot, (int)(pivot * Screen.dpi / 160f));
        }
    }
}
