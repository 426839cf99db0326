/*
 * Left is 0 and Right is 1, fixed explicitly.
 */
using UnityEngine;

namespace Selrolor.Zombicide {
    public enum Hand {
        Left = 0,
        Right = 1
    }
}
