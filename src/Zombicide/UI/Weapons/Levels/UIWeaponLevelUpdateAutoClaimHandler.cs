/*
 * Claims a finished weapon level update automatically. Each install or tracked property change
 * re-reads the trade state; when the state is Delivered, the handler sets the trade action up for
 * an update in speedup mode and executes it. While the last status is Pending, Update polls the
 * trade state and runs the handler again once the status changes.
 */
namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    using Selrolor.Zombicide.Backend.Types;
    using Selrolor.Zombicide.UI.DB.Trading;
    using System.ComponentModel;
    using UnityEngine;
    
    public class UIWeaponLevelUpdateAutoClaimHandler : UIReactiveContainer<IWeaponLevel>
    {
        [SerializeField]
        private UIWeaponLevelTradePromisedAction tradeAction;

        /// <summary>
        /// Status from the last Handle call; Update polls only while it is Pending.
        /// </summary>
        private TradeStatus lastStatus;
        private float nextUpdateTime;

        protected override void OnInstall(IWeaponLevel value)
        {
            base.OnInstall(value);
            Handle();
        }

        protected override void OnTrackablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Handle();
        }


        private void Handle()
        {
            var updatable = Data as IWeaponLevelUpdatable;
            // A level that is not updatable counts as the unavailable state, so nothing is
            // claimed.
            var tradeState = updatable != null ? updatable.GetUpdateState() : TradeState.unavailable;
            lastStatus = tradeState.Status;

            if (lastStatus == TradeStatus.Delivered)
            {
                if (tradeAction == null)
                {
                    // Falls back to a trade action on the same object; if there is still none, an
                    // error is logged and the claim is skipped.
                    tradeAction = GetComponent<UIWeaponLevelTradePromisedAction>();
                }

                if (tradeAction == null)
                {
                    Debug.LogError(UIAssertsMessages.GetMissingReferenceMsg(nameof(tradeAction)));
                }
                
                if (tradeAction != null)
                {
                    // The level, operation and mode are set before Execute. Speedup mode keeps the
                    // promised action's one-update-at-a-time scan from blocking the claim, because
                    // that scan runs only in regular mode.
                    tradeAction.Install(updatable);
                    tradeAction.TradeOperation = TradeOperation.Update;
                    tradeAction.TradeMode = TradeMode.Speedup;
                    tradeAction.Execute();
                }
            }
        }

        void Update()
        {    
            if (lastStatus != TradeStatus.Pending)
            {
                return;
            }
        
            if (Time.unscaledTime < nextUpdateTime)
            {
                return;
            }

            // The fresh state is only compared with the cached status; Handle then stores the new
            // status, so a change from Pending to Delivered leads to one claim.
            var currState = UIDbTradeHelpers.GetTradeState(Data, TradeOperation.Update, null);

            if (currState.Status != lastStatus)
            {
                Handle();
            }
        }
    }
}
