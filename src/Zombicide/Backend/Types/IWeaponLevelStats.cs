/*
 * Combat stats for one weapon level: accuracy, critical, damage, dice, range bounds, door-opening
 * accuracy, the precision model, and flags for noise, gunblade, dual and reload.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface IWeaponLevelStats : ILevelStats
	{
		float Accuracy { get; }
		int Critical { get; }
		int Damage { get; }
		int Dice { get; }
		int MaxRange { get; }
		int MinRange { get; }
		float OpenDoorAccuracy { get; }
		IWeaponLevelPrecision Precision { get; }
		bool AttackNoise { get; }
		bool Gunblade { get; }
		bool Dual { get; }
		bool OpenNoise { get; }
		bool Reload { get; }
	}
}
