/*
 * Maps achievement type id strings from data to the Type enum.
 */
using Selrolor.Zombicide.Backend.Types;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Constants and enums contains here related to achievements.
    /// </summary>
    public static class ConstantsAchievements
    {
        public const string STORAGE_FILE = "Achievements";
        public const string ANY_RELATION_ID = "any";

        public enum Type { complete_chapter, complete_mission, complete_perfectly, complete_scavenge, have_weapon, kill_zombies, open_gacha, reach_chapter, system, train_character, unlock_characters, upgrade_building, upgrade_character, upgrade_weapon }
        
        /// <summary>
        /// Enum.IsDefined matches a string against member names exactly, so "kill_zombies" gives
        /// Type.kill_zombies. An unknown or differently cased id logs an error and returns
        /// Type.system, so Enum.Parse is only reached with a valid name.
        /// </summary>
        public static Type GetAchievementTypeById(string id)
        {
            if (!Enum.IsDefined(typeof(Type), id))
            {
                Debug.LogError(String.Format("[Constants] Achievement type for {0} is not defined", id));
                return Type.system;
            }

            return (Type) Enum.Parse(typeof(Type), id);
        } 
    }
}
