/*
 * Shows the cost of training a rank to its next update, using the regular buy price.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankTrainCost : UITextView<ICharacterRank>
    {
        /// <summary>
        /// Refreshes whenever the view is enabled, so the cost shown follows the current data.
        /// </summary>
        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }

        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                    return;

                ICharacterRankUpdate update = null;
                if (Data is ICharacterRankUpdatable)
                    update = (Data as ICharacterRankUpdatable)?.NextUpdate;

                IPrice price = update?.GetBuyPrice(TradeMode.Regular);
                ICurrency currency = price?.Currency;
                // Passes the price currency's Count and then the price's own Count, each converted
                // to a string, with "0" used for whichever one is missing.
                UIText.Format(currency != null ? currency.Count.Convert() : "0", price != null ? price.Count.Convert() : "0");
            }
        }
    }
}
