/*
 * Spawns a reward card for a pass step under the step's cards holder, or under this transform when
 * no holder is set. The card is placed at this object's position and scaled to this object's
 * parent. The step and its rarity are then installed into the card. ExecuteAction is a public,
 * parameterless method that calls the base Execute.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Currencies;
using Selrolor.Zombicide.UI.DB;
using Selrolor.Zombicide.Types;
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.UI.Characters;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.UI.Missions;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide
{
    public class UIMissionPassShowRewardCardAction : UIAction<UIMissionPassStep>
    {
        [SerializeField]
        private GameObject _rewardCardPrefab;
        
        protected override void Execution()
        {
            // The missing prefab is checked before the mission, so it is logged even when the step
            // has no mission.
            if (null == _rewardCardPrefab)
            {
                Debug.LogError("[UI][RewardScreen] Missing reward card reference");
                return;
            }
            
            if (Data.Mission == null) return;
            
            // Steps built by UIMissionPassOpenRewardPromisedAction carry a holder. Steps built by
            // UIMissionPassRewards have none and fall back to this transform.
            var rewardCard = 
                Instantiate(_rewardCardPrefab, Data.CardsHolder != null ? Data.CardsHolder : this.transform);

            rewardCard.transform.position = this.transform.position;
            // This reads this transform's parent, so an unparented object throws a
            // NullReferenceException here.
            rewardCard.transform.localScale = this.transform.parent.localScale;
            
            UIContainer<UIMissionPassStep>.InstallInChildren(rewardCard.transform, Data);
            UIContainer<IRarity>.InstallInChildren(rewardCard.transform, Data.RarityItem.Rarity);
        }

        public void ExecuteAction()
        {
            Execute();
        }
    }
}
