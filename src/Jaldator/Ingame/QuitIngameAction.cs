using Selrolor.Jaldator.Backend.Missions;
using Selrolor.Jaldator.UI;
using UnityEngine;
using Zenject;

namespace Selrolor.Jaldator.Ingame
{
    public class QuitIngameAction : UIAction<IBackendMission>
    {
        [Inject]
        private Loading.ProjectLoader projectLoader;

        protected override void Execution()
        {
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
