using Selrolor.Jaldator.UI;

namespace Selrolor.Jaldator.Ingame.UI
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
