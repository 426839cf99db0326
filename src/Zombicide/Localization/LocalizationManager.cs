/*
 * Static entry point for localization. It holds the active ILocalizationProvider, forwards
 * Contains and Localize to it, and re-raises the provider's change notifications as its own static
 * OnLocalize event. The static constructor installs a built-in provider that knows no keys and
 * returns the caller's fallback, so lookups work before a real provider is assigned. Assigning a
 * provider moves the change subscription from the old provider to the new one and raises
 * OnLocalize once; assigning null restores the built-in provider. The current language is a
 * PlayerPrefs override when stored, otherwise the device language, always lower-cased.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.Localization
{
    /// <summary>
    /// Менеджер локализации
    /// </summary>
    public static class LocalizationManager
    {
        #region Nested types
        /// <summary>
        /// Провайдер локализации без заполнения, используемый по умолчанию
        /// </summary>
        private class UndefinedLocalizationProvider : ILocalizationProvider
        {
            #region Properties
            /// <summary>
            /// Текущий язык
            /// </summary>
            public string CurrentLanguage
            {
                get
                {
                    // The SystemLanguage enum name, lower-cased; for example,
                    // SystemLanguage.Russian gives "russian".
                    return LocalizationManager.DeviceLanguage.ToLower();
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Провериь, доступна ли локализация по ключу
            /// </summary>
            public bool Contains(string key)
            {
                return false;
            }

            /// <summary>
            /// Получить локализацию по ключу
            /// </summary>
            public string Localize(string key, string alt = null)
            {
                // Echoes the fallback, so Localize("x", "Play") returns "Play", and a null
                // fallback returns null.
                return alt;
            }
            #endregion

            #region Events
            /// <summary>
            /// Событие локализации
            /// </summary>
            public event OnLocalizeEvent OnLocalize;
            #endregion
        }
        #endregion

        #region Constants
        public const string PLAYER_PREFS_OVERRIDEN_LANGUAGE_KEY = "overriden_language";        
        #endregion

        #region Properties
        /// <summary>
        /// Текущий язык
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                // A stored override wins. With no key stored on an English device, this yields
                // "english".
                return PlayerPrefs.GetString(PLAYER_PREFS_OVERRIDEN_LANGUAGE_KEY, DeviceLanguage).ToLower();
            }
        }

        /// <summary>
        /// Системный язык устройства
        /// </summary>
        public static string DeviceLanguage
        {
            get
            {
                return Application.systemLanguage.ToString();
            }
        }

        /// <summary>
        /// Провайдер локализации
        /// </summary>
        public static ILocalizationProvider LocalizationProvider
        {
            get
            {
                return localizationProvider;
            }

            set
            {
                // Reassigning the same instance neither resubscribes nor raises OnLocalize.
                if (ReferenceEquals(value, localizationProvider))
                {
                    return;
                }

                if (localizationProvider != null)
                {
                    localizationProvider.OnLocalize -= NotifyLocalizeEvent;
                }

                // Null is swapped for the built-in provider, which keeps localizationProvider
                // non-null for Contains and Localize.
                if (value == null)
                {
                    value = undefinedProvider;
                }
                localizationProvider = value;
                localizationProvider.OnLocalize += NotifyLocalizeEvent;
                // Raised on every effective change, so subscribers such as LocalizeComponent
                // re-localize against the new provider.
                NotifyLocalizeEvent();
            }
        }
        #endregion

        #region Methods
        private static ILocalizationProvider GetProvider()
        {
            return undefinedProvider;
        }

        /// <summary>
        /// Вызвать событие, которое говорит о том, что локализация изменилась
        /// </summary>
        private static void NotifyLocalizeEvent()
        {
            if (OnLocalize != null)
            {
                OnLocalize();
            }
        }

        /// <summary>
        /// Провериь, доступна ли локализация по ключу
        /// </summary>
        public static bool Contains(string key)
        {
            return localizationProvider.Contains(key);
        }

        /// <summary>
        /// Получить локализацию по ключу
        /// </summary>
        public static string Localize(this string key, string alt = null)
        {
            // The request hook sees every lookup, before the provider is asked, including null or
            // unknown keys.
            if (OnLocalizationRequest != null)
            {
                OnLocalizationRequest(key);
            }

            return localizationProvider.Localize(key, alt);
        }
        #endregion

        #region Fields
        private static ILocalizationProvider localizationProvider;
        private static readonly ILocalizationProvider undefinedProvider;

        public static Action<string> OnLocalizationRequest;
        #endregion

        #region Events
        /// <summary>
        /// Событие локализации
        /// </summary>
        public static event OnLocalizeEvent OnLocalize;
        #endregion

        /// <summary>
        /// undefinedProvider must exist before the setter runs, because GetProvider returns it and
        /// the setter falls back to it on null.
        /// </summary>
        static LocalizationManager()
        {
            undefinedProvider = new UndefinedLocalizationProvider();
            LocalizationProvider = GetProvider();
        }
    }
}
