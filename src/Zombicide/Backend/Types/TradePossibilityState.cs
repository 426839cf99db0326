/*
 * Records whether a price can be paid now, across three kinds of funds: currency, refillable and
 * video. Whether each kind is present is read from Price; whether it is available is stored in
 * fields that FromBuyPrice fills. IsFundsAvailable holds only when every kind the price contains
 * is available, and a null Price makes every present and available check false.
 */
using System;
using System.Linq;

namespace Selrolor.Zombicide.Backend.Types
{
    public struct TradePossibilityState
    {
        public Boolean IsFundsCurrencyAvailable;

        public Boolean IsFundsAvailable
        {
            get
            {
                // For a price with currency and video but no refillable, the result is true only
                // if both the currency and video flags are set; the absent refillable part is
                // ignored.
                return Price != null && (IsFundsCurrencyAvailable || !Price.IsCurrencyPresent) && (IsFundsRefillableAvailable || !Price.IsRefillablePresent) && (IsFundsVideoAvailable || !Price.IsVideoPresent);
            }
        }

        public Boolean IsFundsCurrencyPresent
        {
            get
            {
                return Price != null && Price.IsCurrencyPresent == true;
            }
        }

        public Boolean IsFundsPresent
        {
            get
            {
                return Price != null && (Price.IsCurrencyPresent == true || Price.IsRefillablePresent == true || Price.IsVideoPresent == true);
            }
        }

        public Boolean IsFundsRefillableAvailable;

        public Boolean IsFundsRefillablePresent
        {
            get
            {
                return Price != null && Price.IsRefillablePresent == true;
            }
        }

        public Boolean IsFundsVideoAvailable;

        public Boolean IsFundsVideoPresent
        {
            get
            {
                return Price != null && Price.IsVideoPresent == true;
            }
        }

        public Boolean IsSatisfiesRequirements;

        public IPrice Price;

        public static TradePossibilityState FromBuyPrice(IPrice price)
        {
            // Price is assigned before the flags, because the present getters they call read
            // Price. A null price leaves all flags false except IsSatisfiesRequirements.
            TradePossibilityState result = default(TradePossibilityState);
            result.Price = price;
            // Currency is available when price.Currency.Count is at least price.Count.
            result.IsFundsCurrencyAvailable = result.IsFundsCurrencyPresent ? (price.Currency.Count >= price.Count) : false;
            // A refillable fund is available when RefillableReadyTime is zero or less.
            result.IsFundsRefillableAvailable = result.IsFundsRefillablePresent ? (price.RefillableReadyTime <= 0) : false;
            result.IsFundsVideoAvailable = result.IsFundsVideoPresent;
            // Defaults to true; callers such as BackendUpgradableItem overwrite it with their own
            // requirement check.
            result.IsSatisfiesRequirements = true;

            return result;
        }

        public static TradePossibilityState FromUpdatePrice(IPrice price)
        {
            return FromBuyPrice(price);
        }

        public static readonly TradePossibilityState unavailable = new TradePossibilityState() { Price = default(BackendPrice) };
    }
}
