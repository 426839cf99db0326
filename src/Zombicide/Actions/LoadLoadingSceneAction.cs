/*
 * Switches the whole game to the loading scene unless that scene is already active. It goes
 * through the injected project loader when one is present, and otherwise straight through Unity's
 * scene manager.
 */
using Selrolor.Zombicide.Types;
using UnityEngine.SceneManagement;

namespace Selrolor.Zombicide.Actions
{
  public class LoadLoadingSceneAction : BasicAction
  {
    [Zenject.Inject]
    private Selrolor.Zombicide.Loading.ProjectLoader projectLoader;

    protected override void Execution()
    {
      if(string.Equals(SceneManager.GetActiveScene().name, "LoadingScene"))
      {
        return;
      }

      if(projectLoader != null)
      {
        this.projectLoader.LoadScene("LoadingScene", LoadSceneMode.Single, null);
      }
      else
      {
        SceneManager.LoadScene("LoadingScene", LoadSceneMode.Single);
      }
    }
  }
}
