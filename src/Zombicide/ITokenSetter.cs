/*
 * Exposes the GameObject assigned to the implementer, read-only.
 */
using UnityEngine;

namespace Selrolor.Zombicide {
    public interface ITokenSetter {
        GameObject AssignedGameObject { get; }
    }
}
