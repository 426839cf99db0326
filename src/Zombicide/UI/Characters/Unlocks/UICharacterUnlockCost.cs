/*
 * Two views of a character's buy price in a chosen trade mode. One formats the price count and the
 * owned amount of its currency into a Text; the other shows the same pair on a slider as maximum
 * and current value. Both refresh on enable and use zero for missing data, price or currency.
 */
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Unlocks
{
    public class UICharacterUnlockCost : UIView<IBackendCharacter>
    {
        [SerializeField]
        private TradeMode tradeMode;
        [SerializeField]
        private Text uiText;

        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }

        public override void Refresh()
        {
            if (this.uiText != null)
            {
                // Null data yields a null price, so both values passed below become 0.
                var price = this.Data?.GetBuyPrice(this.tradeMode);

                var currency = price?.Currency;

                // The price count is passed first and the owned currency count second.
                this.uiText.Format(
                    price?.Count ?? 0,
                    currency?.Count ?? 0);
            }
        }

        protected override void Awake()
        {
            base.Awake();

            if (null == this.uiText)
            {
                // Falls back to a Text on the same GameObject when none is assigned.
                this.uiText = GetComponent<Text>();
            }
        }
    }

    public class UICharacterUnlockProgress : UIView<IBackendCharacter>
    {
        [SerializeField]
        private TradeMode tradeMode;
        [SerializeField]
        private UnityEngine.UI.Slider uiSlider;

        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }

        public override void Refresh()
        {
            if (this.uiSlider != null)
            {
                var price = this.Data?.GetBuyPrice(this.tradeMode);

                var currency = price?.Currency;

                // For example, price 50 with 20 owned shows the slider at 20 of 50. The slider
                // clamps an owned amount above the price to its maximum.
                this.uiSlider.maxValue = price?.Count ?? 0;
                this.uiSlider.value = currency?.Count ?? 0;
            }
        }
    }
}
