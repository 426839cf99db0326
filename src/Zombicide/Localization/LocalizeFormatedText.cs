/*
 * Localizes the format string of a UIFormatedText instead of its displayed text. From Awake, or
 * from OnEnable while not started, it fetches the Text and calls Start, but only when that Text is
 * a UIFormatedText and a key is set. Once started, it follows the base enable handling. For other
 * Text types, Localize falls back to plain-text localization.
 */
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Localization
{
        public class LocalizeFormatedText : LocalizeText
        {
                private void TryStart()
                {
                        if (Text == null)
                        {
                                Text = GetComponent<Text>();
                        }

                        if(Text is UIFormatedText && !string.IsNullOrEmpty(Key))
                        {
                                Start();
                        }
                }

                protected override void Localize()
                {
                        if (Text != null)
                        {
                                var text = this.Text as UIFormatedText;

                                if(text != null)
                                {
                                        IsDirty = false;
                                        // The current format is the fallback, so an unknown key
                                        // keeps the authored format.
                                        text.format = LocalizationManager.Localize(Key, text.format);
                                }
                                else
                                {
                                        base.Localize();
                                }
                        }
                }


                void Awake()
                {
                        TryStart();
                }

                protected override void OnEnable()
                {
                        if (!IsStarted)
                        {
                                TryStart();
                        }
                        else
                        {
                                base.OnEnable();
                        }
                }
        }
}
