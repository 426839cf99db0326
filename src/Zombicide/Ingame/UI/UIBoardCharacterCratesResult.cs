/*
 * Fills the text through UIText.Format with 0 and the crate capacity from the character's level
 * stats, doing nothing without a text component or data.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIBoardCharacterCratesResult : UITextView<IBoardCharacter>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (null == Data)
                {
                    return;
                }

                UIText.Format(0, Data.Level.Stats.CratesCapacity);
            }
        }
    }
}
