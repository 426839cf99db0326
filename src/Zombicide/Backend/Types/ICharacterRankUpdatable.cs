using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// Provides character rank interface with adding possibility to 
    /// update character rank updates and all character base abilities
    /// </summary>
    public interface ICharacterRankUpdatable :
        IUpdatable<ICharacterRankUpdate>,
        ICharacterRank
    {
        /// <summary>
        /// Exposes all base ability levels in addition to the rank's own list.
        /// </summary>
        IList<IAbilityLevel> AllBaseAbilitiesLevels { get; }
    }
}
