/*
 * Executes the event through the default Execute overload each time this component is enabled.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class OnEnableEvent : BasicEvent
  {
    private void OnEnable()
    {
      this.Execute();
    }
  }
}
