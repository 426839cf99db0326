/*
 * Resolves currency ids to icon, big icon and shadow image URIs through three fixed tables built
 * once when the class is initialized. Each getter replaces a null id with an empty string, because
 * a dictionary lookup rejects null keys, and returns null when the id has no entry.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;
using System;

namespace Selrolor.Zombicide.UI.Constants 
{
    public static class UICurrenciesConstants 
    {
		public const string RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES = "res://Graphics/Currencies/Icons/{0}";

        public const string ZENJECT_TOP_BAR_ID = "top_bar";

		/// <summary>
		/// Keys come from ConstantsCurrencies.GetCurrencyId. If two currencies produced the same
		/// id, the collection initializer's Add would throw during type initialization and the
		/// whole class would fail to load.
		/// </summary>
		public static readonly IDictionary<string, string> RESOURCES_URI_FOR_CURRENCY_ICONS_IMAGES = new Dictionary<string, string>{
			{ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gold), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyGoldIcon")},
			{ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.money), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyMoneyIcon")},
            {ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.food), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyFoodIcon")},
            {ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gachas), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyGachasIcon")}
		};

        public static readonly IDictionary<string, string> RESOURCES_URI_FOR_CURRENCY_BIG_ICONS_IMAGES = new Dictionary<string, string>{
            {ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gold), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyGoldBigIcon")},
            {ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.money), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyMoneyBigIcon")},
            {ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.food), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyFoodBigIcon")},
            {ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gachas), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyGachasBigIcon")}
        };

        /// <summary>
        /// Lists only gold, money and food, so GetCurrencyShadowUri returns null for gachas even
        /// though both icon lookups succeed for it.
        /// </summary>
        public static readonly IDictionary<string, string> RESOURCES_URI_FOR_CURRENCY_SHADOW_IMAGES = new Dictionary<string, string>{
			{ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gold), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyGoldShadow")},
			{ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.money), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyMoneyShadow")},
            {ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.food), String.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, "CurrencyFoodShadow")}
		};

        public static string GetCurrencyIconUri(string currencyId)
        {
            RESOURCES_URI_FOR_CURRENCY_ICONS_IMAGES.TryGetValue(currencyId ?? string.Empty, out var currencyIconPath);
            return currencyIconPath;
        }

        /// <summary>
        /// Performs the same lookup against the big-icon table, which covers the same four
        /// currencies.
        /// </summary>
        public static string GetCurrencyBigIconUri(string currencyId)
        {
            RESOURCES_URI_FOR_CURRENCY_BIG_ICONS_IMAGES.TryGetValue(currencyId ?? string.Empty, out var imagePath);
            return imagePath;
        }

        public static string GetCurrencyShadowUri(string currencyId)
        {
            RESOURCES_URI_FOR_CURRENCY_SHADOW_IMAGES.TryGetValue(currencyId ?? string.Empty, out var shadowPath);
            return shadowPath;
        }
	}
}
