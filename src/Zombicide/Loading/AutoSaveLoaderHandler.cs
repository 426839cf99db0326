/*
 * Picks the board game scene when an autosave exists, unless a scene was already picked. If
 * scene_to_load_id already holds a non-empty value, the handler finishes without touching it.
 * Otherwise an existing autosave binds that id and marks the landing page as seen, and Done is
 * called either way.
 */
using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.AutoSaves;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class AutoSaveLoaderHandler : LoaderHandler, IDisposable
	{
		private IBackendAutoSave AutoSave
		{
			get
			{
				return Singleton<BackendManager>.Instance.Data.AutoSave;
			}
		}

		public void Dispose()
		{
			IsDone = false;
			ZenjectLocator.Container.UnbindId<string>("scene_to_load_id");
		}

		protected override void Execution()
		{
			if (!IsDone)
			{
				string sceneToLoadId = ZenjectLocator.Container.TryResolveId<string>("scene_to_load_id");
				if (!string.IsNullOrEmpty(sceneToLoadId))
				{
					Done();
				}
			}
			// Reached with IsDone still false only when no earlier binding finished the handler.
			if (!IsDone)
			{
				if (AutoSave.IsExist)
				{
					ZenjectLocator.Container.Bind<string>().WithId("scene_to_load_id").FromInstance("BoardGameScene");
					DisableLandingPage();
				}
				Done();
			}
		}

		private void DisableLandingPage()
		{
			UIOneTimeWindowsManager.SetWindowAsSeen(UIWindowID.landing_page);
		}
	}
}
