/*
 * Base component holding an inspector-assigned prefab array; subclasses override GetObjectByID,
 * which returns null here.
 */
using UnityEngine;

namespace Selrolor.Zombicide.PrefabsManager
{
    public class PrefabsHolder : MonoBehaviour
    {
        [SerializeField]
        protected GameObject[] _prefabsArray;

        public virtual GameObject GetObjectByID(int id)
        {
            return null;
        }
    }
}
