using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// A level of a survivor: its number (the last part of its label, "cl_{survivor}_{number}") and its stats.
    /// </summary>
    public class BackendCharacterLevel : BackendEntity, ICharacterLevel
    {
        /// <summary>
        /// Building where survivors are levelled up.
        /// </summary>
        public const ConstantsBuildings.Building RELATED_BUILDING = ConstantsBuildings.Building.training_ground;

        public BackendCharacterLevel(IDictionary<string, object> source) : base(source)
        {
            Number = BackendHelpers.ParseIntSafely(BackendHelpers.GetLastPartOfString(Id, "_")) ?? 0;
            Stats = new BackendCharacterLevelStats(source);
        }

        public int Number { get; private set; }

        public ICharacterLevelStats Stats { get; private set; }
    }
}
