/*
 * Reports the view as available exactly when a character is installed.
 */
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIBoardCharacterAviability : UIAvailability<IBoardCharacter>
    {
        protected override bool GetAvailability()
        {
            return null != Data;
        }
    }
}
