using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Stores;
using RSG;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Backend.Items;
using Selrolor.Zombicide.Backend.Missions.Requests;
using Selrolor.Zombicide.Backend.Perks;
using Selrolor.Zombicide.Backend.Purchasing;
using Selrolor.Zombicide.Backend.Requests;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.Views;
using Selrolor.Zombicide.Requests;
using Selrolor.Zombicide.UI.ChapterMap.ChapterInfo;
using Selrolor.Zombicide.UI.ChapterMap.OperationsScreen;
using Selrolor.Zombicide.UI.Characters.Extras;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.UI.Inventory;
using Selrolor.Zombicide.UI.Shared;
using Selrolor.Zombicide.UI.Trading;
using RSG.Promises;
using Zenject;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionCharacterRewardInstaller : UIInstaller<IBackendMission>
    {
        protected override void OnInstall(IBackendMission value)
        {
            var immediateRewards = value?.GetMissionPassImmediateRewards();
            ICurrency rewardCurrency = null;

            if (immediateRewards != null)
            {
                foreach (var immediateReward in immediateRewards)
                {
                    if (immediateReward.Item.Group == ConstantsCurrencies.Group.characters)
                    {
                        rewardCurrency = immediateReward.Item;
                    }
                }
            }

            UIContainer<ICurrency>.InstallInChildren (this, rewardCurrency);
        }
    }
}
