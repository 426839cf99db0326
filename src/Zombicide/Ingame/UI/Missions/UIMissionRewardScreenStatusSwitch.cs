/*
 * Chooses which mission result-screen state to show from the mission's pass transaction state, and
 * gives the UISwitch base its serialized variants. GetValue and GetVariants are the two overrides
 * the base calls.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Playlive.Logging;
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Missions;

namespace Selrolor.Zombicide.Ingame.UI.Missions
{
    [System.Serializable]
    public sealed class UIMissionRewardScreenStatusVariant : UISwitchVarian<ResultScreenState>
    {
    }
    
    public class UIMissionRewardScreenStatusSwitch : UISwitch<IBackendMission, ResultScreenState>
    {
        [SerializeField]
        private UIMissionRewardScreenStatusVariant[] _variants;

        /// <summary>
        /// The checks run in a fixed priority order. Any remaining opening wins outright. Otherwise
        /// a pending reward blocks promotion. Otherwise the count of remaining rewards decides. For
        /// example, 0 openings, not pending and 2 rewards left gives PromotionAvalaible.
        /// </summary>
        protected override ResultScreenState GetValue()
        {
            if (Data == null) return ResultScreenState.OpeningNotAvalaible;

            var passTransactionState = Data.GetMissionPassTransactionState();
            if (passTransactionState.RemainAvailableOpeningsCount > 0)
            {
                return ResultScreenState.OpeningAvalaible;
            }
            
            if (passTransactionState.IsRewardPending)
            {
                return ResultScreenState.OpeningNotAvalaible;
            }
            
            if (passTransactionState.RemainRewardsCount > 0)
            {
                return ResultScreenState.PromotionAvalaible;
            }
            else
            {
                return ResultScreenState.PromotionNotAvalaible;
            }
        }
        
        protected override UISwitchVarian<ResultScreenState>[] GetVariants()
        {
            return _variants;
        }
    }
}
