/*
 * Loads the scene queued in the global Zenject container, or the out-game scene when none is
 * queued. It takes the queued name and extra bindings out of the container, so a later run falls
 * back to the default. Loading goes through the injected project loader, sync or async per the
 * serialized flag.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Selrolor.Zombicide.Actions
{
  public class LoadStartSceneAction : BasicAction
  {
    [SerializeField]
    private bool async;

    [Zenject.Inject]
    private Selrolor.Zombicide.Loading.ProjectLoader projectLoader;

    protected override void Execution()
    {
      var scene = Zenject.ZenjectLocator.Container.TryResolveId<string>("scene_to_load_id") ?? "OutGameScene";
      var extraBindings = Zenject.ZenjectLocator.Container.TryResolveId<System.Action<Zenject.DiContainer>>("scene_to_load_extra_bindings");
      Zenject.ZenjectLocator.Container.UnbindId<string>("scene_to_load_id");
      Zenject.ZenjectLocator.Container.UnbindId<System.Action<Zenject.DiContainer>>("scene_to_load_extra_bindings");

      if(projectLoader != null)
      {
        if(async)
        {
          this.projectLoader.LoadSceneAsync(scene, LoadSceneMode.Single, extraBindings);
        }
        else
        {
          this.projectLoader.LoadScene(scene, LoadSceneMode.Single, extraBindings);
        }
      }
      else if(async)
      {
        // Without a project loader the extra bindings are dropped, and the async load is allowed
        // to activate as soon as it finishes.
        SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single).allowSceneActivation = true;
      }
      else
      {
        SceneManager.LoadScene(scene, LoadSceneMode.Single);
      }
    }
  }
}
