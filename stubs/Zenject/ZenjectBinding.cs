// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// ZenjectBinding: a component a scene puts on an object to bind some of its components in a context.

using UnityEngine;

namespace Zenject
{
    /// <summary>Binds the listed components (FromInstance) when its context installs: with no context set, the
    /// ProjectContext when it sits under the ProjectContext, else the SceneContext of its scene.</summary>
    public class ZenjectBinding : MonoBehaviour
    {
        /// <summary>How each component is bound.</summary>
        public enum BindTypes
        {
            /// <summary>To its own type.</summary>
            Self,

            /// <summary>To every interface it implements.</summary>
            AllInterfaces,

            /// <summary>To every interface and its own type.</summary>
            AllInterfacesAndSelf,

            /// <summary>To its base class.</summary>
            BaseType,
        }

        #region Serialized fields

        /// <summary>The components to bind.</summary>
        public Component[] components = new Component[0];

        /// <summary>The binding identifier (empty: unnamed).</summary>
        public string identifier = string.Empty;

        /// <summary>The context to bind in (null: the one the object belongs to).</summary>
        public Context context = null;

        public BindTypes bindType = BindTypes.Self;

        /// <summary>Skip a component whose contract is already bound with that identifier.</summary>
        public bool ifNotBound = false;

        #endregion

        #region Properties

        public Component[] Components
        {
            get { return components; }
        }

        public string Identifier
        {
            get { return identifier; }
        }

        public Context Context
        {
            get { return context; }
        }

        public BindTypes BindType
        {
            get { return bindType; }
        }

        public bool IfNotBound
        {
            get { return ifNotBound; }
        }

        #endregion
    }
}
