/*
 * Installs the currency of the current rank update's regular buy price into child views.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankCurrencyInstaller : UIInstaller<ICharacterRank>
	{
        protected override void OnInstall(ICharacterRank value)
        {
            var updatable = value as ICharacterRankUpdatable;
            // If the rank is not updatable or has no current update or price, a null currency is
            // installed.
            IPrice price = updatable?.CurrentUpdate?.GetBuyPrice(TradeMode.Regular);

            UIContainer<ICurrency>.InstallInChildren(this, price?.Currency);
        }

    }
}
