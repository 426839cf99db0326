/*
 * Picks the camp sprite path for a building from its static info properties, using either the
 * under-construction image or the regular camp image depending on a state set in the inspector.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingCampImage : UIResourcesSpriteRendererView<IBackendBuildingStaticInfo>
    {
        [SerializeField]
        private BuildingState buildingState = BuildingState.Builded;

        protected override string GetImagePath()
        {
            var property = buildingState == BuildingState.UnderConstruction ? "under_construction_image" : "camp_image";
            // Without static info the path is empty.
            return Data != null ? BackendHelpers.GetStringSafely(Data.Properties, property) : string.Empty;
        }

        private enum BuildingState
        {
            Builded,
            UnderConstruction
        }
    }
}
