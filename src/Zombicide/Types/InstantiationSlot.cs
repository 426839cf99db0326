using System;
using UnityEngine;

namespace Selrolor.Zombicide.Types
{
    /// <summary>
    /// Where and what to instantiate: a prefab, placed at a position and put under a parent (both optional)
    /// </summary>
    [Serializable]
    public class InstantiationSlot
    {
        public Transform prefab;

        public Transform parent;

        public Transform position;

        /// <summary>
        /// Instantiates the prefab in the slot (null when there is no prefab)
        /// </summary>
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
                instance.SetParent(this.parent, positioned);
            }

            return instance;
        }
    }
}
