/*
 * Shows its target only for a locked difficulty record. When the mission progress restrictions
 * parameter is disabled, the lock is never shown.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Scavenge
{
    public class UIScavengeDifficultyLockedAvailabilty : UIAvailability<UIScavengeDifficultyData>
    {
        protected override bool GetAvailability()
        {
            if(Parameters.DisabledMissionsProgressRestrictions == true)
            {
                return false;
            }

            return Data.IsLocked;
        }
    }
}
