/*
 * Board-specific subclasses of the plain and dual-aware weapon dice text views, adding nothing.
 */
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIBoardCharacterWeaponDice : UICharacterWeaponDiceText
    {
    }

    public class UIBoardCharacterWeaponDiceWithDual : UICharacterWeaponDiceTextWithDual
    {

    }
}
