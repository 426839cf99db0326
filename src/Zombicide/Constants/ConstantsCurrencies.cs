/*
 * Builds currency ids with the "mn_" prefix and sorts any currency id into a Group by its prefix
 * alone; the other prefixes mark survivors' currencies and keys.
 */
using System;

namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsCurrencies
    {
        public const string ID_PREFIX = "mn_";
        public const string ID_PREFIX_FOR_CHARACTERS_GACHA_CURRENCIES = "cc_";
        public const string ID_PREFIX_FOR_CHARACTERS_FREE_CURRENCIES = "cf_";
        public const string ID_PREFIX_FOR_GACHAS_KEYS = "gk_";
        public const string ID_PREFIX_FOR_WEAPONS_KEYS = "wk_";

        public enum Currency { food, money, gold, gachas }

        public enum Group { currencies, characters, keys }

        public static class Groups
        {
            /// <summary>
            /// Standard points at the currencies group, the same group that unrecognised ids fall
            /// into.
            /// </summary>
            public const Group Standard = Group.currencies;
        }

        public static string GetCurrencyId(Currency currency)
        {
            return ConstantsEnums.GetId(currency, ID_PREFIX);
        }

        public static Group GetGroupById(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return Group.currencies;
            }
            // Prefixes are checked in this order, ordinally and case-sensitively: "cc_" or "cf_"
            // means characters, "gk_" or "wk_" means keys; "mn_", null, empty or any other id
            // stays currencies.
            if (id.StartsWith(ID_PREFIX_FOR_CHARACTERS_GACHA_CURRENCIES, StringComparison.Ordinal) || id.StartsWith(ID_PREFIX_FOR_CHARACTERS_FREE_CURRENCIES, StringComparison.Ordinal))
            {
                return Group.characters;
            }
            if (id.StartsWith(ID_PREFIX_FOR_GACHAS_KEYS, StringComparison.Ordinal) || id.StartsWith(ID_PREFIX_FOR_WEAPONS_KEYS, StringComparison.Ordinal))
            {
                return Group.keys;
            }
            return Group.currencies;
        }
    }
}
