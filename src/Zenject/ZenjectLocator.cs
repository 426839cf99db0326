/*
 * Finds the Zenject context or container for a component or a scene. A component under the project
 * context's object gets the project context; otherwise it gets its scene's context, falling back
 * to the project context. Every lookup returns null rather than throwing when nothing is found.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    public static class ZenjectLocator
    {
        #region Properties
        public static ProjectContext ProjectContext
        {
            // Returns null when no project context exists, because HasInstance is checked before
            // Instance is read.
            get { return ProjectContext.HasInstance ? ProjectContext.Instance : null; }
        }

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
        public static Context GetContext(Component component)
        {
            if (component == null)
            {
                return null;
            }

            var projectContext = ProjectContext;
            // IsChildOf is also true for the project context's own transform.
            if (projectContext != null && component.transform.IsChildOf(projectContext.transform))
            {
                return projectContext;
            }

            Context sceneContext = GetSceneContext(component.gameObject.scene);
            // Falls back to the project context when the component's scene has no scene context,
            // and gives null only when neither exists.
            return sceneContext != null ? sceneContext : projectContext;
        }

        public static DiContainer GetContainer(Component component)
        {
            var context = GetContext(component);
            return context != null ? context.Container : null;
        }

        /// <summary>
        /// Unlike the component overload, a scene lookup has no project-context fallback.
        /// </summary>
        public static DiContainer GetContainer(Scene scene)
        {
            var sceneContext = GetSceneContext(scene);
            return sceneContext != null ? sceneContext.Container : null;
        }

        private static SceneContext GetSceneContext(Scene scene)
        {
            // Linear search in which the first context found in the scene wins and null entries
            // are skipped.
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
