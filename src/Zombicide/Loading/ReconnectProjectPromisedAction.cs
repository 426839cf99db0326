/*
 * Promised action that asks the project reconnector to reconnect, passing 1f, and returns that
 * promise. Its UI blocker context is the configured transform, or this object's own.
 */
using Selrolor.Zombicide.UI.DB;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Loading
{
  public sealed class ReconnectProjectPromisedAction : UIDbPromisedAction
  {
    [Zenject.Inject]
    private ProjectReconnector projectReconnector;

    [SerializeField]
    private Transform _uiBlockerContext;

    protected override Object GetContext()
    {
      return _uiBlockerContext != null ? _uiBlockerContext : transform;
    }

    protected override IPromise GetPromise()
    {
      // Resolves the reconnector from this object's container when injection left it null; returns
      // null when none is found.
      if(this.projectReconnector == null)
      {
        var container = Zenject.ZenjectLocator.GetContainer(this);

        if(container != null)
        {
          this.projectReconnector = container.TryResolve<ProjectReconnector>();
        }
      }

      return this.projectReconnector != null ? this.projectReconnector.Reconnect(1f) : null;
    }
  }
}
