// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// ZenjectSceneLoader: loads a scene and hands extra bindings (and optionally parent containers) to the
// SceneContext that the scene holds.

using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    /// <summary>How the loaded scene's container relates to the container of the scene that loads it.</summary>
    public enum LoadSceneRelationship
    {
        /// <summary>Its parent is the ProjectContext's container.</summary>
        None,

        /// <summary>Its parent is this scene's container (additive loads only).</summary>
        Child,

        /// <summary>It shares this scene's parents (additive loads only).</summary>
        Sibling,
    }

    /// <summary>Bound in every SceneContext (and in the ProjectContext). The extra bindings are given to the next
    /// SceneContext that installs, once; then SceneManager loads the scene.</summary>
    public class ZenjectSceneLoader
    {
        private readonly DiContainer sceneContainer;

        public ZenjectSceneLoader([InjectOptional] SceneContext sceneRoot)
        {
            sceneContainer = sceneRoot != null ? sceneRoot.Container : null;
        }

        public void LoadScene(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null, LoadSceneRelationship containerMode = LoadSceneRelationship.None, Action<DiContainer> extraBindingsLate = null)
        {
            PrepareForLoadScene(loadMode, extraBindings, extraBindingsLate, containerMode);
            SceneManager.LoadScene(sceneName, loadMode);
        }

        public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null, LoadSceneRelationship containerMode = LoadSceneRelationship.None, Action<DiContainer> extraBindingsLate = null)
        {
            PrepareForLoadScene(loadMode, extraBindings, extraBindingsLate, containerMode);
            return SceneManager.LoadSceneAsync(sceneName, loadMode);
        }

        private void PrepareForLoadScene(LoadSceneMode loadMode, Action<DiContainer> extraBindings, Action<DiContainer> extraBindingsLate, LoadSceneRelationship containerMode)
        {
            if (loadMode == LoadSceneMode.Single && containerMode != LoadSceneRelationship.None)
            {
                throw new ZenjectException("A scene loaded in Single mode cannot be a child or sibling of the current scene.");
            }

            switch (containerMode)
            {
                case LoadSceneRelationship.Child:
                    SceneContext.ParentContainers = sceneContainer != null ? new[] { sceneContainer } : null;
                    break;
                case LoadSceneRelationship.Sibling:
                    SceneContext.ParentContainers = sceneContainer != null ? sceneContainer.ParentContainers : null;
                    break;
                default:
                    SceneContext.ParentContainers = null;
                    break;
            }

            SceneContext.ExtraBindingsInstallMethod = extraBindings;
            SceneContext.ExtraBindingsLateInstallMethod = extraBindingsLate;
        }
    }
}
