/*
 * Cycles loading-screen hints by localizing the serialized key, splitting the result into lines
 * and showing one line at a time on a Text. It moves to the next line every delay seconds of real
 * time and wraps around after the last one.
 */
using Selrolor.Zombicide.Localization;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Loading
{
    public class UILoaderProgressTextCarousel : MonoBehaviour
    {
        [SerializeField] string texts;
        [SerializeField] Text uiText;
        [SerializeField] float delay = 5.0f;

        /// <summary>
        /// Ends without showing anything when there is no Text, no key or no localized lines.
        /// </summary>
        public IEnumerator Start()
        {
            if (uiText == null)
            {
                uiText = GetComponent<Text>();
            }

            if (uiText == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg(nameof(uiText)), this);
            }

            if (uiText == null)
            {
                yield break;
            }
            
            var isNoTextToShow = string.IsNullOrEmpty(texts);
            if (isNoTextToShow)
            {
                yield break;
            }

            var localizedText = LocalizationManager.Localize(texts);
            var isNoLocalizedText = string.IsNullOrEmpty(localizedText);
            // Splitting on both CRLF and LF with empty entries removed keeps blank lines and
            // trailing newlines from becoming empty hints.
            var slpitedText = !isNoLocalizedText ? localizedText.Split(new string[] { "\r\n", "\n", Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries) : null;
            if (slpitedText == null || slpitedText.Length == 0)
            {
                yield break;
            }

            var index = 0;
            while(true)
            {
                // Stops cycling if the Text is destroyed while the loop runs.
                if (uiText == null)
                {
                    break;
                }
                uiText.Format(slpitedText[index]);
                // Wraps to 0 after the last line, so with 3 lines the index runs 0, 1, 2, 0.
                index = index >= (slpitedText.Length - 1) ? 0 : (index + 1);
                yield return new WaitForSecondsRealtime(delay);
            }
        }
    }
}
