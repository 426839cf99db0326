/*
 * Localizes a TextMeshPro text component by replacing its text with the translation of Key. The
 * current text is the fallback, so unknown keys leave it unchanged. The component comes from the
 * serialized field or, at Start, from this GameObject. Swapping it after start localizes the new
 * one at once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Selrolor.Zombicide.Localization
{
    /// <summary>
    /// Компонент-обертка для локализации текста TMP Pro
    /// </summary>
    [RequireComponent(typeof(TMP_Text))]
    public class LocalizeTextMeshPro : LocalizeComponent
    {
        #region Editor properties
        /// <summary>
        /// Текстовый компонент
        /// </summary>
        [SerializeField]
        private TMP_Text text;
        #endregion

        #region Properties
        /// <summary>
        /// Текстовый компонент
        /// </summary>
        protected TMP_Text Text
        {
            get
            {
                return text;
            }
            set
            {
                if (value == text)
                {
                    return;
                }

                text = value;
                if (IsStarted)
                {
                    Localize();
                }
            }
        }
        #endregion
        #region Methods
        #region Localize
        /// <summary>
        /// Обновить переменную
        /// </summary>
        protected override void Localize()
        {
            base.Localize();
            if (text != null)
            {
                // Because the fallback is the current text, a key missing from a later provider
                // keeps the last translation rather than the authored text.
                text.text = LocalizationManager.Localize(Key, text.text);
            }
        }
        #endregion

        #region MonoBehaviour methods
        /// <summary>
        /// Подписка на событие
        /// локализации
        /// </summary>
        protected override void Start()
        {
            if (IsStarted)
            {
                return;
            }

            // Filled before base.Start, because base.Start may call Localize, which needs the
            // component.
            if (text == null)
            {
                text = GetComponent<TMP_Text>();
            }
            base.Start();
        }
        #endregion
        #endregion
    }
}
