/*
 * Builds one reward card per mission pass reward and installs the mission and a step for that slot
 * into each card. Cards for rewards already opened are marked restored. The open action on each of
 * those cards has its allowed and resolved events fired directly instead of being run. Once all
 * cards exist, the delay event component is enabled.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Events;
using Selrolor.Zombicide.UI;
using UnityEngine;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Currencies;
using Selrolor.Zombicide.UI.DB;
using Selrolor.Zombicide.UI.DB.Trading;
using Selrolor.Zombicide.Types;
using RSG;
using DG.Tweening;
using UnityEngine.UI;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.UI.Characters;
using Selrolor.Zombicide.UI.Characters.Levels;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassRewards : UIView<IBackendMission>
    {
        [SerializeField]
        private Transform _uiRewardCard;
        [SerializeField]
        private DelayEvent _delayEvent;

        private readonly List<Transform> _spawnedCards = new List<Transform>();
        
        protected override void OnInstall(IBackendMission value)
        {
            base.OnInstall(value);
            
            // With no mission the method returns before clearing, so cards from an earlier install
            // remain.
            if (Data == null) return;

            var state = Data.GetMissionPassTransactionState();
            foreach (var oldCard in _spawnedCards)
            {
                if (oldCard != null) Destroy(oldCard.gameObject);
            }
            _spawnedCards.Clear();
            // RewardsRarities must hold at least TotalRewardsCount entries, since each index up to
            // the total is read.
            for (var i = 0; i < state.TotalRewardsCount; i++)
            {
                var card = Instantiate(_uiRewardCard, transform, false);
                _spawnedCards.Add(card);
                
                // A slot counts as restored if it was already opened. For example, with 3 rewards
                // and 1 opening, slot 0 is restored and slots 1 and 2 are not.
                bool isRestored = i < state.RewardsOpenings.Count;
                // CardsHolder is left unset in these steps, so a show-card action given this step
                // falls back to its own transform.
                var uiMissionPassStep = new UIMissionPassStep()
                {
                    Mission = Data,
                    IsRestored = isRestored,
                    RewardIndex = i,
                    RarityItem = state.RewardsRarities[i]
                };
                
                UIContainer<IBackendMission>.InstallInChildren(card, uiMissionPassStep.Mission);
                UIContainer<UIMissionPassStep>.InstallInChildren(card, uiMissionPassStep);

                if (uiMissionPassStep.IsRestored)
                {
                    var promisedAction = card.GetComponent<UIMissionPassOpenRewardPromisedAction>();
                    if (promisedAction != null)
                    {
                        promisedAction.OnExecutionAllowedEvent.Invoke();
                        promisedAction.OnResolvedEvent.Invoke();
                    }
                }
            }

            if (_delayEvent != null)
            {
                // Enabled only after every card has been created and installed.
                _delayEvent.enabled = true;
            }
        }
    }
}
