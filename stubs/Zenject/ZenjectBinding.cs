// Replacement for the Zenject dependency-injection library (not Zenject's source).
// ZenjectBinding: a component a scene puts on an object to bind some of its components in a context.

using UnityEngine;

namespace Zenject
{
    // binds in the context its object belongs to: the ProjectContext when under it, else the SceneContext of its scene
    public class ZenjectBinding : MonoBehaviour
    {
        public Component[] components = new Component[0];

        // empty: unnamed
        public string identifier = string.Empty;
    }
}
