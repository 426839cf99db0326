/*
 * Executes this event whenever any IUICallback below it raises OnExecute, inactive ones included
 * but those on this same GameObject excluded. The set is gathered once in Start and unsubscribed
 * on destroy.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class NestedCallbackEvent : Selrolor.Zombicide.Types.BasicEvent
  {
    private IUICallback[] nestedCallbacks;
    /// <summary>
    /// Shared scratch buffer for the child lookup; Start empties it before returning, so the next
    /// instance begins with an empty list.
    /// </summary>
    private static readonly List<IUICallback> reusableList = new List<IUICallback>();

    private void OnDestroy()
    {
      if(this.nestedCallbacks != null)
      {
        for(int index = this.nestedCallbacks.Length - 1; index >= 0; --index)
        {
          this.nestedCallbacks[index].OnExecute -= this.OnNestedCallbackExecuted;
        }
      }
    }

    private void OnNestedCallbackExecuted(IUICallback source)
    {
      this.Execute();
    }

    private void Start()
    {
      this.GetComponentsInChildren<IUICallback>(true, NestedCallbackEvent.reusableList);

      // Walks backwards so that RemoveAt does not shift entries still to be checked.
      for(int index = NestedCallbackEvent.reusableList.Count - 1; index >= 0; --index)
      {
        var component = NestedCallbackEvent.reusableList[index] as Component;

        if(component.gameObject == this.gameObject)
        {
          NestedCallbackEvent.reusableList.RemoveAt(index);
        }
      }

      this.nestedCallbacks = NestedCallbackEvent.reusableList.ToArray();
      NestedCallbackEvent.reusableList.Clear();

      for(int index = this.nestedCallbacks.Length - 1; index >= 0; --index)
      {
        this.nestedCallbacks[index].OnExecute += this.OnNestedCallbackExecuted;
      }
    }
  }
}
