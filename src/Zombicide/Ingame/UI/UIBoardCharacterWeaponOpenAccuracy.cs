/*
 * Board-specific subclass of the open accuracy text view, adding nothing.
 */
using UnityEngine;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIBoardCharacterWeaponOpenAccuracy : UICharacterWeaponOpenAccuracyText
    {
    }
}
