/*
 * Ignores pointer processing for the whole frame whenever more than one touch is down, so
 * multi-touch gestures send no UI events.
 */
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Selrolor.Zombicide
{
    public class CustomInputModule : StandaloneInputModule
    {
        public override void Process()
        {
            if (input.touchCount > 1)
                return;

            base.Process();
        }
    }
}
