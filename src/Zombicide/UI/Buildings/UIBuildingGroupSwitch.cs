/*
 * Selects a switch variant by a building's group, with the variants configured in the inspector.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingGroupSwitch : UISwitch<IBackendBuildingStaticInfo, ConstantsBuildings.Group>
    {
        [SerializeField]
        private UIBuildingGroupSwitchVarian[] variants = null;

        protected override ConstantsBuildings.Group GetValue()
        {
            // With no static info the city hall group is used, so its variant shows by default.
            return Data != null ? Data.Group : ConstantsBuildings.Group.city_hall;
        }

        protected override UISwitchVarian<ConstantsBuildings.Group>[] GetVariants()
        {
            return variants;
        }

        /// <summary>
        /// Closed subclass marked serializable for the variants field.
        /// </summary>
        [Serializable]
        public sealed class UIBuildingGroupSwitchVarian : UISwitchVarian<ConstantsBuildings.Group>
        {
        }
    }
}
