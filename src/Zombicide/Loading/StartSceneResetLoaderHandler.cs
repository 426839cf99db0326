/*
 * Loading step that completes at once; on disposal it unbinds the scene id and extra bindings, so
 * the scene loading step falls back to "OutGameScene" unless they are bound again.
 */
using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Loading {
	public class StartSceneResetLoaderHandler : LoaderHandler, IDisposable {
		
		#region Methods

		public void Dispose() {

			IsDone = false;

			Zenject.ZenjectLocator.Container.UnbindId<string>("scene_to_load_id");
			Zenject.ZenjectLocator.Container.UnbindId<Action<Zenject.DiContainer>>("scene_to_load_extra_bindings");

		}

		protected override void Execution() {

			Done();

		}

		#endregion

	}
}
