/*
 * Opens the character gacha reward window for the installed gacha. It first installs the gacha
 * into the window's children and sets the configured trade mode and operation on the window's buy
 * trade action. If the window or its trade action cannot be found, a warning is logged and nothing
 * is changed or opened.
 */
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public sealed class UICharactersGachaRewardsOpenAction : UIAction<IBackendGachasCatalogItem>
    {
        [SerializeField]
        private TradeMode tradeMode;
        [SerializeField]
        private TradeOperation tradeOperation;

        protected override void Execution()
        {
            var windowsManager = UIWindowsManager.Instance;
            var uiTarget = windowsManager != null
                ? windowsManager.GetWindow(UIWindowID.character_gacha_reward)
                : null;
            if (uiTarget == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiTarget"), this);
            }

            if (uiTarget == null)
            {
                return;
            }

            var tradeAction = uiTarget.GetComponent<UIGachaBuyTradePromisedAction>();
            if (tradeAction == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("tradeAction"), uiTarget);
            }

            if (tradeAction == null)
            {
                return;
            }

            // Data and trade settings are set before Open, so the window already has them when it
            // opens.
            UIContainer<IBackendGachasCatalogItem>.InstallInChildren(uiTarget, Data);
            tradeAction.TradeMode = tradeMode;
            tradeAction.TradeOperation = tradeOperation;
            uiTarget.Open();
        }
    }
}
