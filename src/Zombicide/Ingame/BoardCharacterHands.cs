/*
 * Wraps each backend hand weapon in a BoardWeapon, keeping an empty hand empty.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.UI.Constants;
using UnityEngine;



namespace Selrolor.Zombicide.Ingame
{
    public class BoardCharacterHands : ICharacterHands
    {
        public IWeapon LeftHandWeapon { get; private set; }
        public IWeapon RightHandWeapon { get; private set; }



        public BoardCharacterHands(ICharacterHands backendData, BoardCharacter boardCharacter)
        {
            // A null backend weapon stays null instead of being wrapped, so callers must check
            // each hand before using it.
            LeftHandWeapon = backendData.LeftHandWeapon != null ? new BoardWeapon(backendData.LeftHandWeapon) : null;
            RightHandWeapon = backendData.RightHandWeapon != null ? new BoardWeapon(backendData.RightHandWeapon) : null;
        }
    }
}
