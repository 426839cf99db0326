/*
 * Ties character-level update requirements to the training ground building and supplies the next
 * update level, or null when the level isn't updatable.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
	using Backend.Types;
	using Zombicide.Constants;
	using DB.Trading;

	public sealed class UICharacterLevelUpdateBuildingLevelRequirement : UIDbTradeBuildingLevelRequirement<ICharacterLevel>
	{
		protected override ConstantsBuildings.Building GetRelatedBuilding()
		{
			return ConstantsBuildings.Building.training_ground;
		}

		protected override ILevel GetNextLevel()
		{
			return this.Data is ICharacterLevelUpdatable ? (this.Data as ICharacterLevelUpdatable).NextUpdate : null;
		}
	}
}
