// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// ZenjectSceneLoader: loads a scene and hands extra bindings to the SceneContext that the scene holds.

using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    /// <summary>Bound in every SceneContext (and in the ProjectContext). The extra bindings are given to the next
    /// SceneContext that installs, once; then SceneManager loads the scene (its container's parent is the ProjectContext's).</summary>
    public class ZenjectSceneLoader
    {
        public void LoadScene(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null)
        {
            SceneContext.ExtraBindingsInstallMethod = extraBindings;
            SceneManager.LoadScene(sceneName, loadMode);
        }

        public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null)
        {
            SceneContext.ExtraBindingsInstallMethod = extraBindings;
            return SceneManager.LoadSceneAsync(sceneName, loadMode);
        }
    }
}
