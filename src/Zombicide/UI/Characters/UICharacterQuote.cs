/*
 * Shows a character's localized quote.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterQuote : UITextView<ICharacterStaticInfo>
	{
		public override void Refresh()
		{
            base.Refresh();

		    if (UIText != null)
		    {
		        if (Data == null)
		            return;

		        UIText.Format(Data.Quote.Localize());
		    }
		}
	}
}
