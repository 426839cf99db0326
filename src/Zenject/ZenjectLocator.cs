using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    /// <summary>
    /// Finds the Zenject contexts and containers of the project and of its scenes
    /// </summary>
    public static class ZenjectLocator
    {
        #region Properties
        /// <summary>
        /// Project context (null until it is created)
        /// </summary>
        public static ProjectContext ProjectContext
        {
            get { return ProjectContext.HasInstance ? ProjectContext.Instance : null; }
        }

        /// <summary>
        /// Project-wide container
        /// </summary>
        public static DiContainer Container
        {
            get
            {
                var projectContext = ProjectContext;
                return projectContext != null ? projectContext.Container : null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Context of a component: the project context for the objects under it, else the context of its scene
        /// </summary>
        public static Context GetContext(Component component)
        {
            if (component == null)
            {
                return null;
            }

            var projectContext = ProjectContext;
            if (projectContext != null && component.transform.IsChildOf(projectContext.transform))
            {
                return projectContext;
            }

            Context sceneContext = GetSceneContext(component.gameObject.scene);
            return sceneContext != null ? sceneContext : projectContext;
        }

        /// <summary>
        /// Container of a component's context
        /// </summary>
        public static DiContainer GetContainer(Component component)
        {
            var context = GetContext(component);
            return context != null ? context.Container : null;
        }

        /// <summary>
        /// Container of a scene's context (null for a scene without one)
        /// </summary>
        public static DiContainer GetContainer(Scene scene)
        {
            var sceneContext = GetSceneContext(scene);
            return sceneContext != null ? sceneContext.Container : null;
        }

        private static SceneContext GetSceneContext(Scene scene)
        {
            foreach (var sceneContext in SceneContext.All)
            {
                if (sceneContext != null && sceneContext.gameObject.scene == scene)
                {
                    return sceneContext;
                }
            }

            return null;
        }
        #endregion
    }
}
