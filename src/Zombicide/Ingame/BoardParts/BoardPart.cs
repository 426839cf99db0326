/*
 * Base class for board components, exposing their world position through an overridable property.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.BoardParts
{
    public abstract class BoardPart : MonoBehaviour
    {
        public virtual Vector3 Positon
        {
            get { return transform.position; }
        }
    }
}
