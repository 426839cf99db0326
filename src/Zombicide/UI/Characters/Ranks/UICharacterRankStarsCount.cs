/*
 * Writes the rank's star count into a TextMeshPro label.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankStarsCount : UITextMeshProView<ICharacterRank>
    {
        public override void Refresh()
        {
            base.Refresh();

            // The base refresh runs first; nothing is formatted without data or a text component.
            if (Data == null || null == UIText)
                return;

            FormatText(Data.StarsCount);
        }
    }
}
