/*
 * Builds a weapon's precision profile from a server record. The profile holds a precision factor
 * and a weight for each damage outcome in a fixed table of ten regular damage fractions plus one
 * critical outcome. The weights are normalized into a distribution that GetProbability walks to
 * turn a value in 0..1 into an outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Weapons
{
	public class BackendWeaponLevelPrecision : BackendEntity, IWeaponLevelPrecision
	{
		private const string PROPERTY_KEY_FOR_PRECISION_FACTOR = "precision_factor";
		private const string PROPERTY_KEY_FOR_PROBABILITIES = "probabilities";
		
		private static Dictionary<string, IWeaponLevelPrecisionProbability> EXPECTED_PROBABILITIES = new Dictionary<string, IWeaponLevelPrecisionProbability>()
		{
			{ "10%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.1f } },
			{ "20%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.2f } },
			{ "30%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.3f } },
			{ "40%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.4f } },
			{ "50%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.5f } },
			{ "60%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.6f } },
			{ "70%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.7f } },
			{ "80%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.8f } },
			{ "90%", new IWeaponLevelPrecisionProbability() { DamageFactor = 0.9f } },
			{ "100%", new IWeaponLevelPrecisionProbability() { DamageFactor = 1f } },
			{ "critical", new IWeaponLevelPrecisionProbability() { DamageFactor = 1f, DamageType = IWeaponLevelPrecisionDamageType.Critical } },
		};
		
		
		private readonly float probabilitiesSum;
		private readonly float[] probabilitiesDistribution;


		public BackendWeaponLevelPrecision(IDictionary<string, object> source) : base(source)
		{
			var sourceSafields = source ?? new Dictionary<string, object>();
			var probabilities = BackendHelpers.GetDictionarySafely(sourceSafields, PROPERTY_KEY_FOR_PROBABILITIES);

			ProbabilityFactor = Mathf.Max((float)(BackendHelpers.GetDecimalSafely(sourceSafields, PROPERTY_KEY_FOR_PRECISION_FACTOR) ?? 0.0m), 0);
			
			Probabilities = new List<IWeaponLevelPrecisionProbability>(EXPECTED_PROBABILITIES.Count);
			probabilitiesDistribution = new float[EXPECTED_PROBABILITIES.Count];
			probabilitiesSum = 0;
			
			foreach (var probabilityPair in EXPECTED_PROBABILITIES)
			{
				var probabilityKey = probabilityPair.Key;
				var listedProbability = probabilityPair.Value;
				
				// Each weight is read by the outcome's key and floored at 0, and missing keys
				// weigh 0. Probabilities and probabilitiesDistribution are filled in the same loop
				// order, so their indexes match.
				listedProbability.Probability = Mathf.Max(
					(float)(BackendHelpers.GetDecimalSafely(probabilities, probabilityKey) ?? 0.0m), 
					0
				);
				
				Probabilities.Add(listedProbability);
				probabilitiesSum += listedProbability.Probability;
				
				if (listedProbability.DamageType == IWeaponLevelPrecisionDamageType.Regular)
				{
					if (listedProbability.DamageFactor != 0)
					{
						// The minimum is first taken from the first nonzero-factor entry, in
						// enumeration order, that has a positive weight; once set, later entries
						// lower it by factor alone. Example: if 10% weighs 0 and 20% weighs 2, the
						// minimum is 0.2.
						if (MinRegularDamageFactor == 0)
						{
							MinRegularDamageFactor = listedProbability.Probability > 0 ? listedProbability.DamageFactor : 0;	
						}
						else
						{
							MinRegularDamageFactor = Mathf.Min(listedProbability.DamageFactor, MinRegularDamageFactor);	
						}	
					}
					
					// The maximum ignores weights and takes the largest factor among the regular
					// entries.
					MaxRegularDamageFactor = Mathf.Max(listedProbability.DamageFactor, MaxRegularDamageFactor);
				}
				else
				{
					// The critical weight is kept raw, not divided by the sum.
					CriticalProbability = listedProbability.Probability;
				}
			}
			
			
			// With all weights 0, the distribution stays all zeros.
			if (probabilitiesSum != 0)
			{
				for (var idx = 0; idx < probabilitiesDistribution.Length; idx++)
				{
					var prob = Probabilities[idx];
					probabilitiesDistribution[idx] = prob.Probability / probabilitiesSum;
				}
			}
		}

		
		public float CriticalProbability { get; private set; }
		public float MinRegularDamageFactor { get; private set; }
		public float MaxRegularDamageFactor { get; private set; }
		public IList<IWeaponLevelPrecisionProbability> Probabilities { get; private set; }
		public float ProbabilityFactor { get; private set; }


		/// <summary>
		/// Clamps the chance to 0..1 and returns the first entry whose cumulative share reaches it.
		/// Example: if only 10% and 50% have weights, 1 and 3, their shares are 0.25 and 0.75, so
		/// chance 0.2 returns the 10% entry and 0.9 returns the 50% entry. With zero total weight
		/// it returns the default value.
		/// </summary>
		public IWeaponLevelPrecisionProbability GetProbability(float normalizedChance)
		{
			normalizedChance = Mathf.Max(Mathf.Min(normalizedChance, 1), 0);
			
			if (probabilitiesSum != 0)
			{
				float probabilityPointer = 0;
				for (var idx = 0; idx < probabilitiesDistribution.Length; idx++)
				{
					probabilityPointer += probabilitiesDistribution[idx];
					if (normalizedChance <= probabilityPointer)
					{
						return Probabilities[idx];
					}
				}
			}
			
			return default(IWeaponLevelPrecisionProbability);
		}
	}
}
