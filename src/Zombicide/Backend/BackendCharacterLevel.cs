/*
 * Character level entity. Its number comes from the entry's Id, and its stats are read from the
 * same source dictionary.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend
{
    public class BackendCharacterLevel : BackendEntity, ICharacterLevel
    {
        public const ConstantsBuildings.Building RELATED_BUILDING = ConstantsBuildings.Building.training_ground;

        public BackendCharacterLevel(IDictionary<string, object> source) : base(source)
        {
            // Number is parsed from the part of Id that GetLastPartOfString returns for "_". When
            // no integer can be parsed, it is 0.
            Number = BackendHelpers.ParseIntSafely(BackendHelpers.GetLastPartOfString(Id, "_")) ?? 0;
            Stats = new BackendCharacterLevelStats(source);
        }

        public int Number { get; private set; }

        public ICharacterLevelStats Stats { get; private set; }
    }
}
