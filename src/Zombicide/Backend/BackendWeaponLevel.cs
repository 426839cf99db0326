/*
 * Wraps one server record of a weapon level as read-only values set once in the constructor: its
 * number, its stats built from the same record, and the building and character levels it needs,
 * each falling back to 0 when absent.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public class BackendWeaponLevel : BackendEntity, IWeaponLevel
    {

        private const string PROPPERTY_KEY_FOR_BUILDING_LEVEL = "building_level";
        private const string PROPPERTY_KEY_FOR_CHARACTER_LEVEL = "character_level";
        public BackendWeaponLevel(System.Collections.Generic.IDictionary<string, object> serverItem, BackendData backendData) : base(serverItem)
        {
            // Id "a_b_12" gives 12; a non-numeric last part gives 0.
            Number = BackendHelpers.ParseIntSafely(BackendHelpers.GetLastPartOfString(Id, "_")) ?? 0;

            Stats = new BackendWeaponLevelStats(serverItem, backendData);

            BuildingLevel = BackendHelpers.GetIntSafely(serverItem, PROPPERTY_KEY_FOR_BUILDING_LEVEL) ?? 0;
            
            CharacterLevel = BackendHelpers.GetIntSafely(serverItem, PROPPERTY_KEY_FOR_CHARACTER_LEVEL) ?? 0;
        }

        public int Number { get; private set; }

        public IWeaponLevelStats Stats { get; private set; }

        public int BuildingLevel { get; private set; }

        public int CharacterLevel { get; private set; }
    }
}
