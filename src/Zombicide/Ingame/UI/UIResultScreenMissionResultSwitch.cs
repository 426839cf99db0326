/*
 * Picks a result screen variant by the run's mission status and hands the inspector array of
 * variants to the base switch.
 */
using System;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreenMissionResultSwitch : UISwitch<BoardGameProgressManager, MissionStatus>
    {
        /// <summary>
        /// Empty subclass so Unity can serialize the generic variant type in the inspector.
        /// </summary>
        [Serializable]
        public sealed class UIResultScreenMissionResultSwitchVarian : UISwitchVarian<MissionStatus>
        {
            
        }
        
        [SerializeField] private UIResultScreenMissionResultSwitchVarian[] _variants;
        
        protected override MissionStatus GetValue()
        {
            // Missing data is treated as OnGoing.
            return 
            Data != null ? Data.MissionStatus : MissionStatus.OnGoing;
        }
        
        protected override UISwitchVarian<MissionStatus>[] GetVariants()
        {
            return _variants;
        }
    }
}
