/*
 * Adds the extra delay once for each active sibling up to and including this object, then starts
 * the normal countdown. For example, the third active child with 0.5 gets 1.5 extra seconds.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class DelayEventWithExtraDelayPerChild : DelayEvent
  {
    [SerializeField]
    private float _additionalDelayPerChild;

    protected override void Start()
    {
      var index = 0;

      foreach(Transform child in this.transform.parent)
      {
        if(child.gameObject.activeSelf)
        {
          index++;
        }

        if(child == this.transform)
        {
          break;
        }
      }

      Delay += _additionalDelayPerChild * index;

      base.Start();
    }
  }
}
