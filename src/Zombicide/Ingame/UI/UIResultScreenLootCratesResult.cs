/*
 * Writes the collected crate count and the total crate capacity into the text's format arguments,
 * in that order; the text is untouched without text or data.
 */
using Selrolor.Zombicide.UI;
using TMPro;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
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
