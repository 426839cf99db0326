/*
 * Base for components that rewrite UI text when localization changes. Start runs once, subscribes
 * to LocalizationManager.OnLocalize, and localizes immediately only if the key is known. Each
 * later change event localizes at once when the component is started and active; otherwise it
 * marks the component dirty, and OnEnable catches up. Subclasses override Localize to write their
 * text and call the base, which clears the dirty flag. Changing Key after start localizes again.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Localization
{
    /// <summary>
    /// Базовый компонент локалиции
    /// </summary>
    public abstract class LocalizeComponent : MonoBehaviour
    {
        #region Constants
        /// <summary>
        /// Невалидный компонент
        /// </summary>
        protected const string COMPONENT_MISSING_MSG = "[Localization] Missing component for localization";
        /// <summary>
        /// Пустой ключ
        /// </summary>
        protected const string KEY_NOT_DEFINED_MSG = "[Localization] Localization key is not defined";
        #endregion

        #region Editor properties
        /// <summary>
        /// Ключ для локализации
        /// </summary>
        [SerializeField]
        private string key;
        #endregion

        #region Properties
        /// <summary>
        /// Контролирует, что компонент нуждается в переинициализации
        /// </summary>
        protected bool IsDirty
        {
            get;
            set;
        }

        /// <summary>
        /// Контролирует, что компонент уже запущен
        /// </summary>
        protected bool IsStarted
        {
            get;
            set;
        }

        /// <summary>
        /// Ключ для локализации
        /// </summary>
        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                // Setting the same key does nothing. Before Start, the new key is only stored and
                // is picked up by Start.
                if (string.Equals(value, key))
                {
                    return;
                }

                key = value;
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
        protected virtual void Localize()
        {
            IsDirty = false;
        }
        #endregion

        #region Events handling
        /// <summary>
        /// Событие требующее повторной локализации
        /// </summary>
        protected virtual void OnLocalize()
        {
            // Components that are inactive or not started only record the change, and OnEnable
            // applies it later.
            if (IsStarted && this.isActiveAndEnabled)
            {
                Localize();
            }
            else
            {
                IsDirty = true;
            }
        }
        #endregion

        #region MonoBehaviour methods
        /// <summary>
        /// OnEnable
        /// </summary>
        protected virtual void OnEnable()
        {
            if (IsStarted && IsDirty)
            {
                Localize();
            }
        }

        /// <summary>
        /// Подписка на событие
        /// локализации
        /// </summary>
        protected virtual void Start()
        {
            // The guard lets subclasses call Start early, for example from Awake, without
            // subscribing twice.
            if (IsStarted)
            {
                return;
            }
            IsStarted = true;

            LocalizationManager.OnLocalize += OnLocalize;

            // With an empty key, the component stays subscribed, so setting Key later or a change
            // event can still localize it.
            if (string.IsNullOrEmpty(Key))
            {
                return;
            }

            // Unknown keys are left alone at start, so the text authored in the editor stays
            // visible.
            if (LocalizationManager.Contains(Key))
            {
                Localize();
            }
        }

        /// <summary>
        /// Отписка от события
        /// локализации
        /// </summary>
        protected virtual void OnDestroy()
        {
            // Only started components subscribed, so only they unsubscribe.
            if (IsStarted)
            {
                LocalizationManager.OnLocalize -= OnLocalize;
            }
        }
        #endregion
        #endregion
    }
}
