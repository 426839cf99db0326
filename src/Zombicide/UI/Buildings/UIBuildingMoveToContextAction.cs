/*
 * Reparents the assigned element under the first UIBuildingContextHolder found on this object or
 * its children, inactive ones included, and does nothing when there is none.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingMoveToContextAction : BasicAction
    {
        [SerializeField]
        private Transform element;

        public UIBuildingMoveToContextAction() : base() { }

        protected override void Execution()
        {
            var ctx = GetComponentInChildren<UIBuildingContextHolder>(true);
            if (null != ctx)
            {
                // SetParent with one argument keeps the element's world position.
                element.SetParent(ctx.transform);
            }
        }
    }
}
