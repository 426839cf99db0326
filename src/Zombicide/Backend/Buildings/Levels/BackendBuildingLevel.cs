/*
 * Describes one building level. The base entity is built from the tradable resource. XP granted,
 * building level, player level and related level limit are read from a separate resource
 * dictionary, and each becomes 0 when GetIntSafely gives no value.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Buildings.Levels;

namespace Selrolor.Zombicide.Backend.Buildings.Levels
{
    public class BackendBuildingLevel : BackendEntity, IBackendBuildingLevel
    {
        private const string PROPPERTY_KEY_FOR_BUILDING_LEVEL = "building_level";
        private const string PROPPERTY_KEY_FOR_PLAYER_LEVEL = "player_level";
        private const string PROPPERTY_KEY_FOR_RELATED_LEVEL = "related_level";

        private const string PROPPERTY_KEY_FOR_XP_GRANTING = "xp_granting";

        public int GrantingExperiencePoints { get; private set; }

        public int BuildingLevel {get; private set;}
        public int PlayerLevel { get; private set;}
		public int RealatedLevelLimit { get; private set;}

            public int Number { get; private set; }

        public BackendBuildingLevel(IDictionary<string, object> serverResource, BaseResource serverTradableResource)
            : base(serverTradableResource)
        {
            var xpOrNull = BackendHelpers.GetIntSafely (serverResource, PROPPERTY_KEY_FOR_XP_GRANTING);
            GrantingExperiencePoints = xpOrNull.HasValue ? xpOrNull.Value : 0;

            var buildingLevelOrNull = BackendHelpers.GetIntSafely (serverResource, PROPPERTY_KEY_FOR_BUILDING_LEVEL);
            BuildingLevel = buildingLevelOrNull.HasValue ? buildingLevelOrNull.Value : 0;

            var playerLevelOrNull = BackendHelpers.GetIntSafely (serverResource, PROPPERTY_KEY_FOR_PLAYER_LEVEL);
            PlayerLevel = playerLevelOrNull.HasValue ? playerLevelOrNull.Value : 0;

            var relatedLevelOrNull = BackendHelpers.GetIntSafely (serverResource, PROPPERTY_KEY_FOR_RELATED_LEVEL);
            RealatedLevelLimit = relatedLevelOrNull.HasValue ? relatedLevelOrNull.Value : 0;

            // Number is whatever ParseIntSafely makes of GetLastPartOfString applied to the label
            // with "_", and is 0 when that gives no value.
            var numberOrNull = BackendHelpers.ParseIntSafely (BackendHelpers.GetLastPartOfString (serverTradableResource.Label, "_"));
            Number = numberOrNull.HasValue ? numberOrNull.Value : 0;
        }
    }
}
