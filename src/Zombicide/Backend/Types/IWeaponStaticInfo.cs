/*
 * Fixed weapon data: name, group id, class and rarity.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface IWeaponStaticInfo : IEntity
	{
		string Name { get; }
		string GroupId { get; }
		IClass Class { get; }
		IRarity Rarity { get; }
	}
}
