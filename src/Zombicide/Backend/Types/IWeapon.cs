/*
 * A weapon, identified by id, that pairs its level with its static info.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface IWeapon : IId
	{
		IWeaponLevel Level { get; }
		IWeaponStaticInfo StaticInfo { get; }
	}
}
