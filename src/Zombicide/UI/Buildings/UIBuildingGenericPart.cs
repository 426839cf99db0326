/*
 * Exposes the holder object of a building part's open-profile button, assigned in the inspector.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingGenericPart : MonoBehaviour
    {
        [SerializeField]
        private GameObject _openProfileButtonHolder = null;
        public GameObject OpenProfileButtonHolder { get { return _openProfileButtonHolder; } }
    }
}
