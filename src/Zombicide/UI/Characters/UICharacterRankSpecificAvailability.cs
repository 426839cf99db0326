/*
 * Is available only for the rank whose Id ends with the configured number.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend;

using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterRankSpecificAvailability : UIAvailability<ICharacterRank>
	{
        [SerializeField]
        private int _number;

		protected override bool GetAvailability()
		{
			// Compares the text after the last underscore with the number, so an Id such as
			// "rank_3" matches a _number of 3.
			return Data != null && Data.Id.GetLastPartOfString("_") == _number.ToString();
		}
        
	}
}
