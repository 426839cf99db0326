/*
 * Loads the scene mapped from the chosen enum value, in single or additive mode and optionally
 * asynchronously. It uses the Zenject-injected ProjectLoader when present and otherwise Unity's
 * SceneManager. A scene with no mapped name only logs an error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Types;
using Zenject;

namespace Selrolor.Zombicide.Actions
{
	public class LoadSceneGameAction : BasicAction
    {
        /// <summary>
        /// Stays null when no injection occurred, and the SceneManager branch below covers that
        /// case.
        /// </summary>
        [Inject]
        private ProjectLoader projectLoader;
        
		public bool async = false;
        
		public LoadSceneMode mode = LoadSceneMode.Single;

		public ConstantsScenes.Scene scene;

		protected override void Execution()
		{
            string sceneName = ConstantsScenes.GetSceneName(scene);
			if (!string.IsNullOrEmpty(sceneName))
			{
				if (projectLoader != null)
				{
					if (async) projectLoader.LoadSceneAsync(sceneName, mode, null);
					else projectLoader.LoadScene(sceneName, mode, null);
				}
				else
				{
                    if (async) SceneManager.LoadSceneAsync(sceneName, mode);
                    else SceneManager.LoadScene(sceneName, mode);
				}
                
			}
            else Debug.LogError("[UI] Selected unsupported scene", this);
		}
	}
}
