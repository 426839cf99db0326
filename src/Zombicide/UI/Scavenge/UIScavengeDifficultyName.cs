/*
 * Shows the localized name of the record's difficulty by mapping each of the three difficulty
 * values to its own localization key.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI.Scavenge
{
	public class UIScavengeDifficultyName : UITextView<UIScavengeDifficultyData>
	{
		#region Overrides of UITextView

		public override void Refresh()
		{
            // Any other difficulty value leaves this empty key, which is still passed to the
            // localizer.
            var locId = string.Empty;

            switch(Data.Difficulty)
            {
                case ConstantsDifficulties.Difficulty.normal:
                    locId = "lo_og_scavenge_dificulty_normal";
                    break;
                case ConstantsDifficulties.Difficulty.hard:
                    locId = "lo_og_scavenge_dificulty_hard";
                    break;
                case ConstantsDifficulties.Difficulty.nightmare:
                    locId = "lo_og_scavenge_dificulty_nightmare";
                    break;
            }
            UIText.Format(LocalizationManager.Localize(locId));
		}

		#endregion
	}
}
