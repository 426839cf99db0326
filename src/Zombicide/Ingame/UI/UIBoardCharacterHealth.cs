/*
 * Two text views of a character's health, both skipping work without a text component or data.
 * UIBoardCharacterHealth shows current board health, passed through UINumbersConverter, and tints
 * it red when injured and black otherwise. UIBoardCharacterHealthResult formats current and
 * initial health together.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIBoardCharacterHealth : UITextView<IBoardCharacter>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (null == Data)
                {
                    return;
                }

                UIText.Format(UINumbersConverter.Convert(Data.Health.BoardHealth));

                UIText.color = Data.Health.IsInjured ? Color.red : Color.black;
            }
        }
    }
    
    public class UIBoardCharacterHealthResult : UITextView<IBoardCharacter>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (null == Data)
                {
                    return;
                }
                
                // Current health goes first and initial health second, both converted the same
                // way.
                UIText.Format(UINumbersConverter.Convert(Data.Health.BoardHealth), UINumbersConverter.Convert(Data.Health.InitialHealth));
            }
        }
    }
}
