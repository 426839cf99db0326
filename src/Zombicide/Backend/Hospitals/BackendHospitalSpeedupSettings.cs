/*
 * Reads hospital speedup pricing from a dictionary. The base price is parsed by
 * Price.FromDictionary from the "speedup_price" sub-dictionary, and the factors are parsed by
 * SpeedupFactors.FromDictionary from "speedup_factors". A null source leaves both properties null.
 */
using System.Collections.Generic;
using Selrolor.Playlive.Entities;


namespace Selrolor.Zombicide.Backend.Hospitals
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
	public struct BackendHospitalSpeedupSettings
	{
		private const string PROPERTY_KEY_FOR_SPEEDUP_FACTORS = "speedup_factors";
		private const string PROPERTY_KEY_FOR_SPEEDUP_PRICE = "speedup_price";

		public BackendHospitalSpeedupSettings(IDictionary<string, object> source)
		{
			// Both properties are assigned before the early return because a struct constructor
			// must set every auto-property's backing field before it returns.
			BaseSpeedupPrice = null;
			Factors = null;

			if (source == null)
			{
				return;
			}

			// Base speedup price
			BaseSpeedupPrice = Price.FromDictionary(source.GetDictionarySafely(PROPERTY_KEY_FOR_SPEEDUP_PRICE));

			// Speedup factors
			Factors = SpeedupFactors.FromDictionary(source.GetDictionarySafely(PROPERTY_KEY_FOR_SPEEDUP_FACTORS));
		}

		
		public Price BaseSpeedupPrice { get; set; }
		public SpeedupFactors Factors { get; set; }
	}
}
