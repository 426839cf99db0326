/*
 * Character-typed trade components: a promised trade action and a trading check action bound to
 * ICharacter, plus a status view. On each refresh the status view invokes the configured events
 * whose condition matches the character's buy status.
 */
using UnityEngine;
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI
{
    public class UICharacterUnlockTradePromisedAction : UIDbTradePromisedAction<ICharacter>
    {
    }

    public class UICharacterUnlockTradeStatus : UIView<IBackendCharacter>
    {
        [Serializable]
        private struct Varian
        {
            public TradeStatus value;
            public UISwitchCondition condition;
            public UnityEngine.Events.UnityEvent onExecuted;
        }

        [SerializeField]
        private Varian[] varints;

        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }

        protected virtual TradeStatus GetValue()
        {
            // Without data the status is treated as Unavailable.
            return Data?.GetBuyState().Status ?? TradeStatus.Unavailable;
        }

        public override void Refresh()
        {
            var value = GetValue();

            for (int i = 0; i < varints.Length; i++)
            {
                var varian = varints[i];

                // An entry fires when the status matches and its condition is Equal, or when the
                // status differs and its condition is anything else. For example, status Done
                // fires an entry {Available, not Equal}.
                if ((varian.value == value) == (varian.condition == UISwitchCondition.Equal))
                {
                    varian.onExecuted.Invoke();
                }
            }
        }
    }

    public class UICharacterUnlockTradeTradingCheckAction : UIDbTradeTradingCheckAction<ICharacter>
    {
    }
}
