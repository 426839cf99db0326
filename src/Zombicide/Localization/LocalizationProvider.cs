/*
 * Keeps an in-memory table from key to translated text. The constructor fills it from a JSON list
 * in the "Localization" text resource, and later calls can extend it with more rows. Each row
 * supplies its "id" value as the key, and the text comes from the current-language column or, when
 * that column is absent, the "english" column. Lookups return the caller's fallback for empty or
 * unknown keys. Each extension raises OnLocalize, which LocalizationManager re-raises when this is
 * its active provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneSignalPush.MiniJSON;
using UnityEngine;

namespace Selrolor.Zombicide.Localization
{
    /// <summary>
    /// Локализация
    /// </summary>
    public class LocalizationProvider : ILocalizationProvider
    {
        #region ILocalizationProvider

        /// <summary>
        /// Доступные переводы
        /// </summary>
        private readonly Dictionary<string, string> translations = new Dictionary<string, string>();

        #region Constants
        /// <summary>
        /// Дополнительный языковый пакет
        /// </summary>
        private const string ALTERNATIVE_LANGUAGE = "english";

        /// <summary>
        /// Имя ключевого поля
        /// </summary>
        private const string KEY_FIELD = "id";
        #endregion

        #region Properties
        /// <summary>
        /// Текущий язык
        /// </summary>
        public string CurrentLanguage { get { return LocalizationManager.CurrentLanguage; } }
        #endregion

        #region
        /// <summary>
        /// Добавить дополнительные переводы
        /// </summary>
        public void ExtendLocalization(IEnumerable<IDictionary<string, object>> localizations, bool extending)
        {
            if (localizations == null)
            {
                return;
            }

            try
            {
                // Read once per call. Column names must match the lower-cased language, e.g. a
                // "russian" column on a Russian device.
                var currentLanguage = CurrentLanguage.ToLower();

                foreach (var item in localizations)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    // A row without an "id" key throws here. The catch below then ends the loop,
                    // keeping only the rows already added.
                    var key = item[KEY_FIELD] as string;
                    string value = null;

                    if (item.ContainsKey(currentLanguage))
                    {
                        // ToString turns non-string cells such as numbers into text. A null cell
                        // throws and ends the loop the same way a missing id does.
                        value = item[currentLanguage].ToString();
                    }

                    // The english column is used only when the current-language column is absent.
                    // For example, on a German device a row with only "id" and "english" stores
                    // the English text.
                    if (value == null && item.ContainsKey(ALTERNATIVE_LANGUAGE))
                    {
                        value = item[ALTERNATIVE_LANGUAGE].ToString();
                    }

                    if (value != null)
                    {
                        // Later rows overwrite earlier ones with the same id, so extensions
                        // replace base translations.
                        translations[key] = value;
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only logged, and rows stored before the failure stay in the table.
                Debug.LogError(string.Format("[Localization] Localizations loding failed with Error = {0}", e));
            }

            // Raised after a failure or an empty sequence too, but not when localizations is null.
            NotifyLocalizeEvent();
        }

        /// <summary>
        /// Вызвать событие, которое говорит о том, что локализация изменилась
        /// </summary>
        private void NotifyLocalizeEvent()
        {
            if (OnLocalize != null)
            {
                OnLocalize();
            }
        }

        /// <summary>
        /// Добавить дополнительные переводы
        /// </summary>
        public void ExtendLocalization(IEnumerable<IDictionary<string, object>> localizations)
        {
            ExtendLocalization(localizations, true);
        }

        /// <summary>
        /// Проверить, доступна ли локализация по ключу
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Contains(string key)
        {
            return !string.IsNullOrEmpty(key) && translations.ContainsKey(key);
        }

        /// <summary>
        /// Получить локализацию по ключу
        /// </summary>
        /// <param name="key"></param>
        /// <param name="alt"></param>
        /// <returns></returns>
        public string Localize(string key, string alt = null)
        {
            string value = null;

            // Empty keys and misses both give alt; for example, Localize("missing", "Play")
            // returns "Play".
            if (string.IsNullOrEmpty(key) || !translations.TryGetValue(key, out value))
            {
                value = alt;
            }

            return value;
        }
        #endregion

        #region Events
        /// <summary>
        /// Событие, сигнализирующее об изменении или додавлении новых данных для локализации
        /// </summary>
        public event OnLocalizeEvent OnLocalize;
        #endregion
        #endregion

        public LocalizationProvider()
        {
            var asset = UnityEngine.Resources.Load<TextAsset>("Localization");
            if (asset != null)
            {
                try
                {
                    // A top-level value that is not a list of objects throws here and is logged,
                    // leaving the table empty. Per-row errors are handled inside
                    // ExtendLocalization.
                    var list = (List<object>)Json.Deserialize(asset.text);
                    var dictionaries = list.Cast<IDictionary<string, object>>();
                    ExtendLocalization(dictionaries, false);
                }
                catch (Exception e)
                {
                    Debug.LogError(string.Format("[Localization] Localization asset loding failed with Error = {0}", e));
                }
            }
            else
            {
                Debug.LogError("[Localization] Localization asset not found");
            }
        }
    }
}
