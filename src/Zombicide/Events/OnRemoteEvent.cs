/*
 * Executes the event when the static remote event action fires with an id equal to this
 * component's id. It listens from Start until destroyed.
 */
using Selrolor.Zombicide.Actions;
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class OnRemoteEvent : BasicEvent
  {
    [SerializeField] private string id;

    private void OnRemoteEventExecute()
    {
      if(string.Equals(this.id, RemoteEventAction.Current.Id))
      {
        this.Execute();
      }
    }

    private void OnDestroy()
    {
      RemoteEventAction.OnExecute.RemoveListener(this.OnRemoteEventExecute);
    }

    private void Start()
    {
      RemoteEventAction.OnExecute.AddListener(this.OnRemoteEventExecute);
    }
  }
}
