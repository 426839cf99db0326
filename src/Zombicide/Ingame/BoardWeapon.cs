/*
 * Wraps a backend weapon for board use, copying its id and level and building static info, reload
 * state and animation info. Animation info reads its values from the static info's properties, so
 * it is built after them.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardWeapon : IBoardWeapon
	{
		public int BoardID { get; private set; }
		public string Id { get; private set; }
		public IWeaponStaticInfo StaticInfo { get; private set; }
		public IWeaponLevel Level { get; private set; }
		public BoardWeaponReload Reloading { get; private set; }
		public BoardWeaponAnimInfo AnimationInfo { get; private set; }

		public BoardWeapon(IWeapon backendWeapon)
		{
			Id = backendWeapon.Id;
			Level = backendWeapon.Level;
			StaticInfo = new BoardWeaponStaticInfo(backendWeapon);
			// The reload tracker keeps this object and reads Level when Shoot is called, not when
			// it is built.
			Reloading = new BoardWeaponReload(this);
			AnimationInfo = new BoardWeaponAnimInfo(StaticInfo.Properties);
		}
	}
}
