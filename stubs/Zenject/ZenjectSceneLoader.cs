// Replacement for the Zenject dependency-injection library (not Zenject's source).
// ZenjectSceneLoader: loads a scene and hands extra bindings to the SceneContext that the scene holds.

using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    // the extra bindings go to the next SceneContext that installs, once; then SceneManager loads the scene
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
