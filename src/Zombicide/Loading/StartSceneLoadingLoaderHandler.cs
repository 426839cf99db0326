/*
 * Loading step that starts the next scene: the id bound under scene_to_load_id, or "OutGameScene"
 * when none is bound, along with any action bound under scene_to_load_extra_bindings. Both ids are
 * unbound before loading so they do not carry over. The injected ProjectLoader receives the extra
 * bindings; without it Unity's SceneManager loads the scene and they go unused. The async flag
 * picks the asynchronous or blocking call.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Loading {
	public class StartSceneLoadingLoaderHandler : LoaderHandler, IDisposable {

		#region Inspector

		[UnityEngine.SerializeField]
		private bool async;

		[Zenject.Inject]
		private ProjectLoader projectLoader;

		#endregion



		#region Methods

		public void Dispose() {

			IsDone = false;

			Zenject.ZenjectLocator.Container.UnbindId<string>("scene_to_load_id");
			Zenject.ZenjectLocator.Container.UnbindId<Action<Zenject.DiContainer>>("scene_to_load_extra_bindings");

		}

		protected override void Execution() {

			// Done runs before the scene load is started.
			Done();

			string sceneId = Zenject.ZenjectLocator.Container.TryResolveId<string>("scene_to_load_id") ?? "OutGameScene";
			var extraBindings = Zenject.ZenjectLocator.Container.TryResolveId<Action<Zenject.DiContainer>>("scene_to_load_extra_bindings");

			Zenject.ZenjectLocator.Container.UnbindId<string>("scene_to_load_id");
			Zenject.ZenjectLocator.Container.UnbindId<Action<Zenject.DiContainer>>("scene_to_load_extra_bindings");

			if (projectLoader != null) {

				if (async) {

					projectLoader.LoadSceneAsync(sceneId, LoadSceneMode.Single, extraBindings);

				} else {

					projectLoader.LoadScene(sceneId, LoadSceneMode.Single, extraBindings);

				}

			} else {

				if (async) {

					SceneManager.LoadSceneAsync(sceneId, LoadSceneMode.Single).allowSceneActivation = true;

				} else {

					SceneManager.LoadScene(sceneId, LoadSceneMode.Single);

				}

			}
			
		}

		#endregion

	}
}
