using Selrolor.Jaldator.UI;
using TMPro;
using UnityEngine;

namespace Selrolor.Jaldator.Ingame.UI
{
    public class UIResultScreenLootCratesResult : UITextView<BoardGameProgressManager>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null) { return; }
                UIText.Format(Data.GetCollectedCratesCount(), Data.GetAllCratesCappacity());
            }
        }
    }
}
