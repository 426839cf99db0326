/*
 * Reports whether promoting the rank is possible.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankPromoteAvialability : UIAvailability<ICharacterRank>
	{
		protected override bool GetAvailability()
		{
            if (Data == null)
                return false;

            ICharacterRank next = null;
            if (Data is ICharacterRankUpdatable)
                next = (Data as ICharacterRankUpdatable)?.NextUpdate;

            // It is true only when a next update exists and its ability count differs from the
            // current rank's count.
            return next != null && Data.AbilitiesLevels.Count != next.AbilitiesLevels.Count;
        }
	}
}
