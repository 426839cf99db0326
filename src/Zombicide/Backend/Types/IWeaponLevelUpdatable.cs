/*
 * A weapon level that can be initialized, updated, sold and related to building and character
 * levels, with a first-to-last level range.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface IWeaponLevelUpdatable : IInitializable, IUpdatable<IWeaponLevelUpdate>, ISellable, IWeaponLevel, IWeaponLevelRelations
	{
		WeaponLevelUpdateRange UpdateRange { get; }
	}

	public struct WeaponLevelUpdateRange
	{
		public int FirstLevel;
		public int LastLevel;
	}
}
