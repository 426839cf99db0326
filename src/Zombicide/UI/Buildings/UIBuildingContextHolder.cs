/*
 * Marker component that UIBuildingMoveToContextAction finds and uses as the new parent.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingContextHolder : MonoBehaviour
    {
        public UIBuildingContextHolder() : base() { }
    }
}
