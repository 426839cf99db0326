using UnityEngine;

namespace FenvaLin
{
    /// <summary>
    /// Component that has one instance kept across scenes: the one found in the scenes, or a new one created on first use
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>
        /// Gets the instance
        /// </summary>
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
                        DontDestroyOnLoad(singleton);
                    }
                }

                return instance;
            }
        }
    }
}
