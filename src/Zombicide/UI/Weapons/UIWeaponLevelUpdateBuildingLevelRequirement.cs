/*
 * Ties the weapon level-up building requirement to the workshop and supplies the next level of an
 * updatable weapon level, or null when the level cannot be updated.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
    using Selrolor.Zombicide.Backend.Types;
    using Selrolor.Zombicide.Constants;

    public sealed class UIWeaponLevelUpdateBuildingLevelRequirement : UI.DB.Trading.UIDbTradeBuildingLevelRequirement<IWeaponLevel>
    {
        protected override ConstantsBuildings.Building GetRelatedBuilding()
        {
            return ConstantsBuildings.Building.workshop;
        }

        protected override ILevel GetNextLevel()
        {
            return Data is IWeaponLevelUpdatable ? (Data as IWeaponLevelUpdatable).NextUpdate : null;
        }   
    }
}
