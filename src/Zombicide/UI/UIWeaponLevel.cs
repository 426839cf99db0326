/*
 * Writes a weapon level's number into the text format; with no text or no level installed, the
 * text stays unchanged.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
	public class UIWeaponLevel : UITextView<IWeaponLevel>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
                if (Data == null)
                {
                    return;
                }

                UIText.Format(Data.Number);
			}
		}	

	}	
}
