/*
 * Executes the event whenever the injected project reconnector raises its reconnect-required
 * event, subscribing in Start and unsubscribing on destroy. Without an injected reconnector it
 * does nothing.
 */
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Loading
{
  public class OnProjectReconnectingRequredEvent : BasicEvent
  {
    [Zenject.Inject]
    private ProjectReconnector projectReconnecter;

    private void OnDestroy()
    {
      if(this.projectReconnecter != null)
      {
        this.projectReconnecter.ReconnectRequred.RemoveListener(this.Execute);
      }
    }

    private void Start()
    {
      if(this.projectReconnecter != null)
      {
        this.projectReconnecter.ReconnectRequred.AddListener(this.Execute);
      }
    }
  }
}
