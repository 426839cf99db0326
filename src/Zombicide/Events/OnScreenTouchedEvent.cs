/*
 * Executes the event on every frame in which the primary mouse button goes down.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  [ScriptExecutionOrder(-1999)]
  public class OnScreenTouchedEvent : BasicEvent
  {
    private void Update()
    {
      if(Input.GetMouseButtonDown(0))
      {
        this.Execute();
      }
    }
  }
}
