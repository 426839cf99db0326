/*
 * Promised action that reloads the project loader synchronously inside GetPromise and returns an
 * already resolved promise, so the step completes at once. Its UI blocker context is the
 * configured transform, or this object's own.
 */
using Selrolor.Zombicide.UI.DB;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Loading
{
  public sealed class RestartProjectPromisedAction : UIDbPromisedAction
  {
    [Zenject.Inject]
    private InternetConnection internetConnection;

    [Zenject.Inject]
    private ProjectLoader projectLoader;

    [SerializeField]
    private Transform _uiBlockerContext;

    protected override Object GetContext()
    {
      return _uiBlockerContext != null ? _uiBlockerContext : transform;
    }

    protected override IPromise GetPromise()
    {
      this.projectLoader.Reload();

      return Promise.Resolved();
    }
  }
}
