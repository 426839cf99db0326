/*
 * ScriptableObject availability that is unavailable by default, plus a static helper that reads
 * any Unity object's availability; null, or an object without IUIAvailability, counts as
 * unavailable.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIStaticAvailability : ScriptableObject, IUIAvailability
    {
        public bool IsAvailable { get { return GetAvailability(); } }

        public static bool GetAvailability(Object obj)
        {
            var available = obj as IUIAvailability;

            if (available == null)
            {
                return false;
            }

            return available.IsAvailable;
        }

        protected virtual bool GetAvailability()
        {
            return false;
        }
    }
}
