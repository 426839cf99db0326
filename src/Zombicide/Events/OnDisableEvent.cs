/*
 * Executes the event, with includeInactive set, each time this component is disabled.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class OnDisableEvent : BasicEvent
  {
    private void OnDisable()
    {
      this.Execute(true);
    }
  }
}
