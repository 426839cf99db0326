/*
 * Shows its target only when the bound difficulty record is the currently selected difficulty, as
 * the difficulties view marks it.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Scavenge
{
    public class UIScavengeDifficultySelectedAvailability : UIAvailability<UIScavengeDifficultyData>
    {
        protected override bool GetAvailability()
        {
            return Data.IsSelected;
        }
    }
}
