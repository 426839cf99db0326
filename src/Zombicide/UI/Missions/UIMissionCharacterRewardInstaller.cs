/*
 * Finds the character-group currency among the mission's immediate pass rewards and installs it
 * into child ICurrency containers.
 */
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using RSG;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.UI.Characters.Levels;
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
                // The loop has no break, so when several rewards are in the characters group the
                // last one wins. With no mission, no rewards or no match, children are installed
                // with null.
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
