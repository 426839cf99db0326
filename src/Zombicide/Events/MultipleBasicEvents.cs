/*
 * Invokes the UnityEvent of every element whose id equals the given id. Elements sharing an id all
 * fire, and an unknown id does nothing.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.Events
{
  public class MultipleBasicEvents : MonoBehaviour
  {
    [Serializable]
    public struct MultipleEventsElement : IId
    {
      public string id;
      public UnityEvent onExecuted;

      public string Id { get { return this.id; } }
    }

    [SerializeField] private MultipleEventsElement[] _eventElements;

    public void Execute(string id)
    {
      for(int i = 0; i < this._eventElements.Length; i++)
      {
        if(this._eventElements[i].id == id)
        {
          this._eventElements[i].onExecuted.Invoke();
        }
      }
    }
  }
}
