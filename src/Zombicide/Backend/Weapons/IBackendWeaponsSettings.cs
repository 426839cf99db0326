/*
 * Weapon tuning tables keyed by string: level deltas as int-to-int maps, level limitations, and
 * precision models.
 */
using Selrolor.Zombicide.Backend.Types;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Weapons
{
	public interface IBackendWeaponsSettings
	{
		IDictionary<string, IDictionary<int, int>> GrantingLevelsDelta { get; }
		IDictionary<string, int> LevelLimitations { get; }
		IDictionary<string, IWeaponLevelPrecision> Precisions { get; }
	}
}
