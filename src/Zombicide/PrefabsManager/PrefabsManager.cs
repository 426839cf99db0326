/*
 * Keeps one persistent PrefabsManager alive across scene loads and exposes its inspector-assigned
 * ClassesPrefabs holder.
 */
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.PrefabsManager
{
    public class PrefabsManager : Singleton<PrefabsManager>
    {
        [SerializeField]
        private ClassesPrefabs _classesPrefabs;

        public ClassesPrefabs ClassesPrefabs
        {
            get { return _classesPrefabs; }
        }

        /// <summary>
        /// Any later copy, for example one placed in a newly loaded scene, destroys its own game
        /// object, so the first instance and its prefab references survive.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            if (this == Instance)
            {
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
