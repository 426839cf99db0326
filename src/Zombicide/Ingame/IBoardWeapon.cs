/*
 * A weapon placed on the board, with a board id, reload state and animation info.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Ingame
{
	public interface IBoardWeapon : IWeapon
	{
		int BoardID { get; }
		BoardWeaponReload Reloading { get; }
		BoardWeaponAnimInfo AnimationInfo { get; }
	}
}
