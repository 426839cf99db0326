/*
 * Writes only the zombie drop amount, converted by UINumbersConverter, into the text; nothing
 * happens when the text or data is missing.
 */
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreenZombieDrop : UITextView<BoardGameProgressManager>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if(Data == null) { return; }
                UIText.Format(UINumbersConverter.Convert(Data.ZombieDropIngame));
            }
        }
    }
}
