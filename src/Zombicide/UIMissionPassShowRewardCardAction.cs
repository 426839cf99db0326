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
using Selrolor.Zombicide.Backend.Items;
using Selrolor.Zombicide.Backend.Purchasing;
using Selrolor.Zombicide.Backend.Requests.Members;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.Views;
using Selrolor.Zombicide.Requests;
using Selrolor.Zombicide.UI.ChapterMap.ChapterInfo;
using Selrolor.Zombicide.UI.ChapterMap.OperationsScreen;
using Selrolor.Zombicide.UI.Characters;
using Selrolor.Zombicide.UI.Characters.Extras;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.UI.Inventory;
using Selrolor.Zombicide.UI.Trading;
using Selrolor.Zombicide.UI.UIMenu.HeadQuarter;
using Selrolor.Zombicide.UI.Shared;
using Selrolor.Zombicide.UI.UIMenu.TeamBar;
using RSG.Promises;
using Selrolor.Zombicide.UI.UIMenu.TeamBar.Currencies;
using Selrolor.Zombicide.UI.Missions;
using Selrolor.Zombicide.Backend.Learning;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Learning;

namespace Selrolor.Zombicide
{
    public class UIMissionPassShowRewardCardAction : UIAction<UIMissionPassStep>
    {
        [SerializeField]
        private GameObject _rewardCardPrefab;
        
        protected override void Execution()
        {
            if (null == _rewardCardPrefab)
            {
                Debug.LogError("[UI][RewardScreen] Missing reward card reference");
                return;
            }
            
            if (Data.Mission == null) return;
            
            var rewardCard = 
                Instantiate(_rewardCardPrefab, Data.CardsHolder != null ? Data.CardsHolder : this.transform);

            rewardCard.transform.position = this.transform.position;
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
