/*
 * Describes how a weapon level spreads damage: a critical probability, a range for the regular
 * damage factor, and a list of probability entries from which GetProbability returns one for a
 * normalized chance.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface IWeaponLevelPrecision
	{
		float CriticalProbability { get; }
		float MinRegularDamageFactor { get; }
		float MaxRegularDamageFactor { get; }
		IList<IWeaponLevelPrecisionProbability> Probabilities { get; }
		float ProbabilityFactor { get; }
		IWeaponLevelPrecisionProbability GetProbability(float normalizedChance);
	}

	public enum IWeaponLevelPrecisionDamageType
	{
		Regular,
		Critical
	}

	/// <summary>
	/// One probability entry: the damage type, its damage factor and the probability attached to
	/// it.
	/// </summary>
	public struct IWeaponLevelPrecisionProbability
	{
		public IWeaponLevelPrecisionDamageType DamageType;
		public float DamageFactor;
		public float Probability;
	}
}
