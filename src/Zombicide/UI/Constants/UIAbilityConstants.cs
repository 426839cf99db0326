/*
 * Maps an ability's position within a rarity to an unlock level, using per-rarity counts from the
 * backend's in-game settings. When the backend, its settings or the rarity's entry is absent,
 * every position maps to level 0.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using Selrolor.Zombicide.Backend.IngameSettings;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.UI.Constants 
{
    public static class UIAbilityConstants 
    {
        public const string RESOURCES_PATH_FOR_ACTIONICON_IMAGE = "Graphics/Skills/ExtraActionIcons/";
        public const string RESOURCES_PATH_FOR_ABILITY_ICON = "Graphics/Skills/AbilitiesIcons/";
        public const string PROPERTY_KEY_FOR_ABILITY_ICON = "icon";
        public const string PROPERTY_KEY_FOR_DESCRIPTION = "loc_description";

        /// <summary>
        /// Treats the first four entries of the rarity's array as the number of abilities each
        /// level holds, and returns the level whose running total first exceeds abilityOrderNumber.
        /// Example with {2,3,4,5}: orders 0-1 give 0, 2-4 give 1, 5-8 give 2, and 9-13 give 3.
        /// Order 14 or more returns 0, and so does any array with fewer than four entries.
        /// </summary>
        public static int GetUnlockLevelNumber(IRarity rarity, int abilityOrderNumber)
        {
            IBackendIngameSettings backendIngameSettings = (Singleton<BackendManager>.Instance != null
                ? Singleton<BackendManager>.Instance.Data.IngameSettings
                : null);
            int[] unlocks;
            if (backendIngameSettings != null && backendIngameSettings.AbilityUnlocks != null)
            {
                backendIngameSettings.AbilityUnlocks.TryGetValue(rarity.Id, out unlocks);
            }
            else
            {
                unlocks = new int[0];
            }
            Mathf.Clamp(abilityOrderNumber, 0, int.MaxValue);
            if (unlocks != null && unlocks.Length > 3)
            {
                if (abilityOrderNumber < unlocks[0])
                    return 0;
                if (abilityOrderNumber < unlocks[0] + unlocks[1])
                    return 1;
                if (abilityOrderNumber < (unlocks[0] + unlocks[1] + unlocks[2]))
                    return 2;
                if (abilityOrderNumber < (unlocks[0] + unlocks[1] + unlocks[2] + unlocks[3]))
                    return 3;
            }
            return 0;
        }
       
    }
}
