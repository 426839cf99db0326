/*
 * Buys a character automatically as soon as buying is possible. On install and on every tracked
 * property change, Handle reads the Buy trade state and the Regular-mode funds state. When both
 * allow the buy, it installs the character into a promised trade action, sets that action to Buy
 * and Regular, executes it and then raises onTradeAction.
 */
using UnityEngine;
using UnityEngine.Events;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;
using System.ComponentModel;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterUnlockAutoClaimHandler : UIReactiveContainer<ICharacter>
    {
        [SerializeField]
        private UICharacterUnlockTradePromisedAction tradeAction;

        [SerializeField]
        private UnityEvent onTradeAction;

        protected override void OnInstall(ICharacter value)
        {
            base.OnInstall(value);

            this.Handle();
        }

        protected override void OnTrackablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Handle();
        }

        /// <summary>
        /// Both conditions are needed: the Buy trade must be Available and the Regular-mode price
        /// must be covered by funds; otherwise nothing happens.
        /// </summary>
        private void Handle()
        {
            var characterBuyState = UIDbTradeHelpers.GetTradeState(this.Data, TradeOperation.Buy);

            var characterBuyPossibilitySatisfactionState = UIDbTradeHelpers.GetTradePossibilityState(this.Data, TradeOperation.Buy, TradeMode.Regular);

            if (characterBuyState.Status == TradeStatus.Available && characterBuyPossibilitySatisfactionState.IsFundsAvailable)
            {
                // With no action assigned, one on the same GameObject is used instead. If that is
                // also missing, an error is logged and no trade runs.
                if (this.tradeAction == null)
                    this.tradeAction = GetComponent<UICharacterUnlockTradePromisedAction>();

                if (this.tradeAction == null)
                    Debug.LogError(UIAssertsMessages.GetMissingReferenceMsg(nameof(tradeAction)));

                if (this.tradeAction != null)
                {
                    // The action is installed with the character and given its operation and mode
                    // before Execute is called.
                    this.tradeAction.Install(this.Data);
                    this.tradeAction.TradeOperation = TradeOperation.Buy;
                    this.tradeAction.TradeMode = TradeMode.Regular;

                    this.tradeAction.Execute();

                    // This event is raised right after Execute returns.
                    this.onTradeAction.Invoke();
                }
            }
        }
    }
}
