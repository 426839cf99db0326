/*
 * Starts the board game scene for the installed mission through the injected project loader,
 * passing the mission id to the new scene's setup through the loader's container callback.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Loading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionLoadBoardAction : UIAction<IBackendMission>
	{

		[Inject]
		private ProjectLoader projectLoader = default(ProjectLoader);

		protected override void Execution()
		{
			if (Data == null)
			{
				return;
			}

			if (projectLoader == null)
			{
				return;
			}

			if (null != projectLoader)
			{
				// Copying the id into a local means the callback binds the id seen now, even if
				// Data changes before the callback runs.
				var missionId = Data.Id;
				projectLoader.LoadSceneAsync("BoardGameScene", LoadSceneMode.Single,
					container =>
					{
						// The binding applies only to BoardGameSetuper, so other string injections
						// in the scene do not receive this id.
						container.BindInstance(missionId).WhenInjectedInto<BoardGameSetuper>();
					});
			}
			else
			{
				SceneManager.LoadScene("BoardGameScene");
			}
		}
	}
}
