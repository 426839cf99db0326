/*
 * Gives the building level and character level tied to a weapon level.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface IWeaponLevelRelations
	{
		int BuildingLevel { get; }
		int CharacterLevel { get; }
	}
}
