/*
 * Disposes the project loader, taken from injection or else resolved from the Zenject container
 * for this object. Without either, the action does nothing.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Loading
{
  public sealed class DisposeProjectAction : UIAction
  {
    [Zenject.Inject]
    private ProjectLoader projectLoader;

    protected override void Execution()
    {
      if(this.projectLoader == null)
      {
        var container = Zenject.ZenjectLocator.GetContainer(this);

        if(container != null)
        {
          this.projectLoader = container.TryResolve<ProjectLoader>();
        }
      }

      if(this.projectLoader != null)
      {
        this.projectLoader.Dispose();
      }
    }
  }
}
