/*
 * Shows the character level that the next rank update requires.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterRankUpdateCharacterLevelRequirement : UITextView<ICharacter>
	{
        public override void Refresh()
        {
            base.Refresh();
            if (UIText != null)
            {
                // It falls back to 0 when there is no data, the rank is not updatable, or there is
                // no next update.
                FormatText((Data?.Rank as ICharacterRankUpdatable)?.NextUpdate?.RequredCharacterLevel ?? 0);
            }
        }
	}
}
