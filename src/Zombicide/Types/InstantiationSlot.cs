/*
 * Serializable description of a prefab to spawn. Instantiate returns null without a prefab, places
 * the copy at the position transform's pose when one is set, and then parents it.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Types
{
    [Serializable]
    public class InstantiationSlot
    {
        public Transform prefab;

        public Transform parent;

        public Transform position;

        public Transform Instantiate()
        {
            if (this.prefab == null)
            {
                return null;
            }

            bool positioned = this.position != null;
            Transform instance = positioned
                ? UnityEngine.Object.Instantiate(this.prefab, this.position.position, this.position.rotation)
                : UnityEngine.Object.Instantiate(this.prefab);

            if (instance != null && this.parent != null)
            {
                // The flag keeps the world pose when a position was given; otherwise the copy
                // keeps the prefab's pose as local values under the parent.
                instance.SetParent(this.parent, positioned);
            }

            return instance;
        }
    }
}
