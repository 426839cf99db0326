/*
 * Cycles a character's localized feature lines through a fixed set of feature labels while
 * enabled. After a 1.5 second start delay it shows one label every 0.75 seconds. OnInstall
 * localizes the features text and splits it into lines. The coroutine started by OnEnable shows
 * those lines and reshuffles them each time the list runs out. If no lines exist yet when it
 * starts, the coroutine exits at once and sets a flag, and the next successful install starts it
 * instead.
 */
using System.Collections;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterFeatureWordCloud : UIContainer<ICharacterStaticInfo>
    {
        #region Serialized fields

        [SerializeField] private UICharacterFeature[] _features;

        #endregion

        #region Private fields

        private string[] _localizedFeatures;
        /// <summary>
        /// Set when ShowFeatures found no lines to show; the next install with a non-null value
        /// clears it and starts the coroutine.
        /// </summary>
        private bool showOnInstall;

        private const float WORDS_DELAY = 0.75f;

        private const float INITIAL_DELAY = 1.5f;

        #endregion

        #region Unity events
        
        private void OnEnable()
        {
            StartCoroutine(ShowFeatures());
        }

        private void OnDisable()
        {
            // Clearing the lines means that after a re-enable the coroutine finds nothing and
            // defers to the next OnInstall.
            _localizedFeatures = null;
        }

        #endregion

        #region Overrides of UIContainer<ICharacterStaticInfo>

        protected override void OnInstall(ICharacterStaticInfo value)
        {
            if(value == null)
            {
                return;
            }

            _localizedFeatures = SplitFeatures(LocalizationManager.Localize(value.Features));

            if(showOnInstall)
            {
                showOnInstall = false;
                StartCoroutine(ShowFeatures());
            }
        }

        #endregion

        #region Coroutines

        private IEnumerator ShowFeatures()
        {
            if(_localizedFeatures == null || _localizedFeatures.Length == 0)
            {
                showOnInstall = true;
                yield break;
            }

            _localizedFeatures.Shuffle();

            var currentTextId = 0;

            yield return new WaitForSeconds(INITIAL_DELAY);

            while(true)
            {
                foreach(var feature in _features)
                {
                    if(currentTextId >= _localizedFeatures.Length)
                    {
                        currentTextId = 0;
                        _localizedFeatures.Shuffle();
                    }

                    feature.Show(_localizedFeatures[currentTextId++]);

                    yield return new WaitForSeconds(WORDS_DELAY);
                }
            }
        }

        #endregion

        private string[] SplitFeatures(string features)
        {
            // "\r\n" counts as one separator, and RemoveEmptyEntries drops blank lines. Null or
            // empty input yields null, which ShowFeatures treats as nothing to show.
            string[] splitted = !string.IsNullOrEmpty(features) ? features.Split(new[]
            {
                "\r\n", "\n", System.Environment.NewLine
            }, System.StringSplitOptions.RemoveEmptyEntries) : null;

            return splitted;
        }
    }
}
