/*
 * Creates one instance of a building part prefab under this object on Awake and lets callers show
 * or hide that part's open-profile button. SetOpenProfile does nothing until Awake has created the
 * instance, or when no prefab is set.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingGenericPartHolder : MonoBehaviour
    {
        [SerializeField]
        private UIBuildingGenericPart _genericPartPrefab = null;

        private UIBuildingGenericPart _genericPart = null;

        private void Awake()
        {
            if (null == this._genericPartPrefab)
            {
                return;
            }

            this._genericPart = Object.Instantiate<UIBuildingGenericPart>(this._genericPartPrefab);
            // Passing false keeps local coordinates instead of world ones, so the part then sits
            // at the holder's origin with no rotation.
            this._genericPart.transform.SetParent(this.transform, false);
            this._genericPart.transform.localPosition = Vector3.zero;
            this._genericPart.transform.localRotation = Quaternion.identity;
        }

        public void SetOpenProfile(bool active)
        {
            if (null == this._genericPart)
            {
                return;
            }

            if (this._genericPart.OpenProfileButtonHolder != null)
            {
                this._genericPart.OpenProfileButtonHolder.SetActive(active);
            }
        }
    }
}
