using System;
using Selrolor.Jaldator.Ingame.Missions;
using Selrolor.Jaldator.UI;
using UnityEngine;

namespace Selrolor.Jaldator.Ingame.UI
{
    public class UIResultScreenMissionResultSwitch : UISwitch<BoardGameProgressManager, MissionStatus>
    {
        [Serializable]
        public sealed class UIResultScreenMissionResultSwitchVarian : UISwitchVarian<MissionStatus>
        {
            
        }
        
        [SerializeField] private UIResultScreenMissionResultSwitchVarian[] _variants;
        
        protected override MissionStatus GetValue()
        {
            return 
            Data != null ? Data.MissionStatus : MissionStatus.OnGoing;
        }
        
        protected override UISwitchVarian<MissionStatus>[] GetVariants()
        {
            return _variants;
        }
    }
}
