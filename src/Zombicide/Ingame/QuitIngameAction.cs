/*
 * Leaves the in-game session by loading OutGameScene, through the injected project loader when
 * present or directly with SceneManager otherwise.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame
{
    public class QuitIngameAction : UIAction<IBackendMission>
    {
        [Inject]
        private Loading.ProjectLoader projectLoader;

        protected override void Execution()
        {
            // Time scale is reset to 1 first so a paused or sped-up game does not carry into the
            // next scene.
            Time.timeScale = 1;
            var sceneName = "OutGameScene";
            if (projectLoader != null)
            {
                projectLoader.LoadSceneAsync(sceneName);
            }
            else
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
            }
        }
    }
}
