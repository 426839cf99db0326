/*
 * Float min and max pair, marked Serializable so Unity can store it in serialized fields.
 */
using System;

namespace Selrolor.Zombicide.UI
{
    [Serializable]
    public struct UINumericSwitchRange
    {
        public float min;
        public float max;
    }
}
