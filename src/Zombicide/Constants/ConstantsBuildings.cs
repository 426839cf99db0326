/*
 * Translates building ids, which carry the "bu_" prefix, to Building values and back, and sorts
 * each building into a Group. Parsing goes through ConstantsEnums, so an empty or unknown id
 * becomes city_hall.
 */
using System;

namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsBuildings
    {
        public const string ID_PREFIX = "bu_";

        public enum Building { city_hall, hospital, training_ground, workshop, farm, market }

        public enum Group { city_hall, production, upgrade, hospital }

        public static Building GetBuildingById(string id)
        {
            return ConstantsEnums.GetValueById(id, ID_PREFIX, Building.city_hall);
        }

        public static string GetBuildingId(Building building)
        {
            return ConstantsEnums.GetId(building, ID_PREFIX);
        }

        public static Group GetGroupById(string id)
        {
            // Example: "bu_farm" gives farm, hence production; an unparsable id falls back to
            // city_hall and lands in the city_hall group.
            switch (GetBuildingById(id))
            {
                case Building.farm:
                case Building.market:
                    return Group.production;
                case Building.training_ground:
                case Building.workshop:
                    return Group.upgrade;
                case Building.hospital:
                    return Group.hospital;
                default:
                    return Group.city_hall;
            }
        }
    }
}
