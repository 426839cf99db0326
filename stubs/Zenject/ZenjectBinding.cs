// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// ZenjectBinding: a component a scene puts on an object to bind some of its components in a context.

using UnityEngine;

namespace Zenject
{
    /// <summary>Binds the listed components (FromInstance, each to its own type) when the context its object belongs
    /// to installs: the ProjectContext when it sits under the ProjectContext, else the SceneContext of its scene.</summary>
    public class ZenjectBinding : MonoBehaviour
    {
        /// <summary>The components to bind.</summary>
        public Component[] components = new Component[0];

        /// <summary>The binding identifier (empty: unnamed).</summary>
        public string identifier = string.Empty;
    }
}
