/*
 * Executes the event once on Awake, with includeInactive set.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class AwakeEvent : BasicEvent
  {
    private void Awake()
    {
      this.Execute(true);
    }
  }
}
