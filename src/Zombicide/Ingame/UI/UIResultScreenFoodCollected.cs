/*
 * Shows total food for the run as collected food plus zombie drops, formatted through
 * UINumbersConverter; without text or data nothing changes.
 */
using Selrolor.Zombicide.UI;
using TMPro;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreenFoodCollected : UITextView<BoardGameProgressManager>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if(Data == null) { return; }
                UIText.Format(UINumbersConverter.Convert(Data.FoodCollectedIngame + Data.ZombieDropIngame));
            }
        }
    }
}
