/*
 * When one instance is enabled, every other active instance under the same hierarchy root is
 * executed, so buildings can react when another one appears. Only objects with a RectTransform
 * start this.
 */
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingOnAnotherBuildingEnabledEvent : BasicEvent
    {
        public UIBuildingOnAnotherBuildingEnabledEvent() : base() { }

        private void OnEnable()
        {
            if (!(transform is RectTransform buildingRectTransform))
            {
                return;
            }

            // The pooled list is released at the end, so no new list is allocated on each enable.
            var list = ListPool<UIBuildingOnAnotherBuildingEnabledEvent>.Get();
            var root = buildingRectTransform.root ? buildingRectTransform.root : transform;
            // The default GetComponentsInChildren collects only active components, and this
            // instance is skipped below.
            root.GetComponentsInChildren(list);

            for (var i = list.Count - 1; i >= 0; i--)
            {
                var element = list[i];
                if (element != this)
                {
                    element.Execute();
                }
            }

            ListPool<UIBuildingOnAnotherBuildingEnabledEvent>.Release(list);
        }
    }
}
