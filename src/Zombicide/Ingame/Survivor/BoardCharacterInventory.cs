/*
 * Holds no state or behavior; its only member is an empty parameterless constructor.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.UI.Constants;
using UnityEngine;



namespace Selrolor.Zombicide.Ingame.Survivor
{
    public class BoardCharacterInventory
    {
        public BoardCharacterInventory()
        {
        }
    }
}
