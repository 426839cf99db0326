/*
 * Gives each MonoBehaviour type T one shared instance: the first read finds an existing T in the
 * scene, or else creates a new GameObject with T attached that survives scene loads.
 */
using UnityEngine;

namespace FenvaLin
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        GameObject singleton = new GameObject(string.Format("[Singleton] {0}", typeof(T).Name));
                        instance = singleton.AddComponent<T>();
                        // Only an object created here is kept across scene loads; an instance
                        // found in the scene is not marked.
                        DontDestroyOnLoad(singleton);
                    }
                }

                return instance;
            }
        }
    }
}
