/*
 * Executes the event whenever the injected project loader raises ProjectRestarting, subscribing in
 * Start and unsubscribing on destroy. Without an injected loader it does nothing.
 */
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Loading
{
  public class OnProjectRestartingEvent : BasicEvent
  {
    [Zenject.Inject]
    private ProjectLoader projectLoader;

    private void OnDestroy()
    {
      if(this.projectLoader != null)
      {
        this.projectLoader.ProjectRestarting.RemoveListener(this.Execute);
      }
    }

    private void Start()
    {
      if(this.projectLoader != null)
      {
        this.projectLoader.ProjectRestarting.AddListener(this.Execute);
      }
    }
  }
}
