// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// ZenAutoInjecter: a component a prefab holds so that a copy made with GameObject.Instantiate is injected when it awakes.

using System.Linq;
using UnityEngine;

namespace Zenject
{
    public class ZenAutoInjecter : MonoBehaviour
    {
        private bool hasInjected;

        public void Awake()
        {
            if (hasInjected)
            {
                return;
            }

            hasInjected = true;
            Context context = SceneContext.All.FirstOrDefault(c => c.gameObject.scene == gameObject.scene);
            if (context == null && ProjectContext.HasInstance)
            {
                context = ProjectContext.Instance;
            }
            context?.Container.InjectGameObject(gameObject);
        }
    }
}
