/*
 * Lists the run's weapon search results, installing each weapon, its level and its static info
 * into the matching containers of the spawned element, and inserting a separator prefab between
 * consecutive elements.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.DataSets;
using UnityEngine;


namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreenSearchResultsController : UIDataSetController<IWeapon> 
    {
        [SerializeField] private GameObject WeaponSeparatorPrefab;
        /// <summary>
        /// Cleared after the first element, so separators are created only for the second and later
        /// elements.
        /// </summary>
        private bool firstElement = true;
        public override void OnElementInstantiate(IUIDataSetElementView view)
        {
            base.OnElementInstantiate(view);
            CreateSeparator();
            var weapon = view.Data as IWeapon;
            UIContainer<IWeapon>.InstallInChildren(view.Instance, weapon);
            // Null-conditional access passes a null level and static info when the view holds no
            // weapon.
            UIContainer<IWeaponLevel>.InstallInChildren(view.Instance, weapon?.Level);
            UIContainer<IWeaponStaticInfo>.InstallInChildren(view.Instance, weapon?.StaticInfo);
            
        }

        private void CreateSeparator()
        {
            if (firstElement)
            {
                firstElement = false;
                return;
            }
            var obj = Instantiate(WeaponSeparatorPrefab, transform);
            // The new separator starts as the last child; this moves it one place up, in front of
            // the child that was last before it.
            obj.transform.SetSiblingIndex(transform.childCount-2);
        }
    }
}
