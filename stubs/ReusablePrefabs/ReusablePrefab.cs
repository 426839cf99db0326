// Stand-in for the ReusablePrefabs library: a component that places one copy of its prefab
// under itself the first time the copy is asked for.
using UnityEngine;

namespace ReusablePrefabs
{
    public class ReusablePrefab : MonoBehaviour
    {
        [SerializeField] GameObject prefab;
        [SerializeField] GameObject instance;

        public GameObject Instance
        {
            get
            {
                if (instance == null && prefab != null)
                {
                    instance = Instantiate(prefab, transform, false);
                }
                return instance;
            }
        }
    }
}
