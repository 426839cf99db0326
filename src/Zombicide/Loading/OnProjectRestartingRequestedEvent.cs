/*
 * Executes the event whenever the injected project restarter raises RestartRequested, subscribing
 * in Start and unsubscribing on destroy. Without an injected restarter it does nothing.
 */
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Loading
{
  public class OnProjectRestartingRequestedEvent : BasicEvent
  {
    [Zenject.Inject]
    private ProjectRestarter projectRestarter;

    private void OnDestroy()
    {
      if(this.projectRestarter != null)
      {
        this.projectRestarter.RestartRequested.RemoveListener(this.Execute);
      }
    }

    private void Start()
    {
      if(this.projectRestarter != null)
      {
        this.projectRestarter.RestartRequested.AddListener(this.Execute);
      }
    }
  }
}
