/*
 * Maps rarity ids to display colors and to background image URIs for characters, currencies and
 * weapons, all inside the shared UI bundle. Lookups replace a null id with an empty string so the
 * dictionary does not throw. An unknown id yields null for URIs, or the default Color, which is
 * transparent black.
 */
using System;
using System.Collections.Generic;
using static Selrolor.Zombicide.Constants.ConstantsRarities;
using static Selrolor.Zombicide.Constants.ConstantsRarities.Rarities;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Constants 
{
    public static class UIRarityConstants
    {     
        /// <summary>
        /// The three formats are identical, so character, currency and weapon backgrounds differ
        /// only by the asset names in the tables below.
        /// </summary>
        public const string RESOURCES_URI_FORMAT_FOR_CHARACTER_RARITY_IMAGES = "bundle://ui-shared-gfx/{0}";
        public const string RESOURCES_URI_FORMAT_FOR_CURRENCY_RARITY_IMAGES = "bundle://ui-shared-gfx/{0}";
        public const string RESOURCES_URI_FORMAT_FOR_WEAPON_RARITY_IMAGES = "bundle://ui-shared-gfx/{0}";

        public static string GetCharacterRarityBackgroundUri(string rarityId)
        {
            RESOURCES_URI_FOR_CHARACTER_RARITY_IMAGES.TryGetValue(rarityId ?? string.Empty, out var rarityPath);
            return rarityPath;
        }

        public static string GetCurrencyRarityBackgroundUri(string rarityId)
        {
            RESOURCES_URI_FOR_CURRENCY_RARITY_IMAGES.TryGetValue(rarityId ?? string.Empty, out var rarityPath);
            return rarityPath;
        }

        public static string GetWeaponRarityBackgroundUri(string rarityId)
        {
            RESOURCES_URI_FOR_WEAPON_RARITY_IMAGES.TryGetValue(rarityId ?? string.Empty, out var rarityPath);
            return rarityPath;
        }

        /// <summary>
        /// Uses TryGetValue's out value directly, so an unknown or null id returns default(Color)
        /// with zero alpha rather than a fallback rarity color.
        /// </summary>
        public static Color GetRarityColor(string rarityId)
        {
            RARITY_COLORS.TryGetValue(rarityId ?? string.Empty, out var color);
            return color;
        }

        public static readonly IDictionary<string, Color> RARITY_COLORS = new Dictionary<string, Color>
        {
            {GetRarityId(common), new Color32(0XC1, 0XC1, 0XC1, 0XFF)},
            {GetRarityId(uncommon), new Color32(0XAB, 0XD7, 0X12, 0XFF)},
            {GetRarityId(rare), new Color32(0X02, 0XDA, 0XEF, 0XFF)},
            {GetRarityId(epic), new Color32(0XDA, 0X49, 0XC8, 0XFF)},
            {GetRarityId(legendary), new Color32(0XF5, 0XC9, 0X66, 0XFF)}
        };

        /// <summary>
        /// Weapon backgrounds are numbered 0 to 4 in rarity order, from common to legendary.
        /// </summary>
        public static readonly IDictionary<string, string> RESOURCES_URI_FOR_WEAPON_RARITY_IMAGES = new Dictionary<string, string>{
            {GetRarityId(common), String.Format(RESOURCES_URI_FORMAT_FOR_WEAPON_RARITY_IMAGES, "WeaponBackgroundRarity0")},
            {GetRarityId(uncommon), String.Format(RESOURCES_URI_FORMAT_FOR_WEAPON_RARITY_IMAGES, "WeaponBackgroundRarity1")},
            {GetRarityId(rare), String.Format(RESOURCES_URI_FORMAT_FOR_WEAPON_RARITY_IMAGES, "WeaponBackgroundRarity2")},
            {GetRarityId(epic), String.Format(RESOURCES_URI_FORMAT_FOR_WEAPON_RARITY_IMAGES, "WeaponBackgroundRarity3")},
            {GetRarityId(legendary), String.Format(RESOURCES_URI_FORMAT_FOR_WEAPON_RARITY_IMAGES, "WeaponBackgroundRarity4")}
        };

        public static readonly IDictionary<string, string> RESOURCES_URI_FOR_CHARACTER_RARITY_IMAGES = new Dictionary<string, string>{
            {GetRarityId(common), String.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_RARITY_IMAGES, "rarityCommon")},
            {GetRarityId(uncommon), String.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_RARITY_IMAGES, "rarityUncommon")},
            {GetRarityId(rare), String.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_RARITY_IMAGES, "rarityRare")},
            {GetRarityId(epic), String.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_RARITY_IMAGES, "rarityEpic")},
            {GetRarityId(legendary), String.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_RARITY_IMAGES, "rarityLegendary")}
        };

        /// <summary>
        /// Static readonly fields initialize in textual order, so this assignment must stay below
        /// the weapon table; placed above it, it would copy null. It shares the same dictionary
        /// instance, so currency and weapon lookups always agree and a change to one affects both.
        /// </summary>
        public static readonly IDictionary<string, string> RESOURCES_URI_FOR_CURRENCY_RARITY_IMAGES = RESOURCES_URI_FOR_WEAPON_RARITY_IMAGES;
    }
}
