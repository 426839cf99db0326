/*
 * Wraps a server currency resource and exposes its group, its rarity, adding to the inventory, and
 * exchange. The constructor reads the group by id and builds an exchange helper for gold only. The
 * exchange members pass calls to that helper, and for every other currency they return a
 * rejection, null or unavailable. The rarity is read from the rarities catalog the first time it
 * is needed.
 */
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using RSG;
using System;

namespace Selrolor.Zombicide.Backend
{
    public class BackendCurrency : BackendCountable, ICurrency
    {
        private readonly BackendCurrencyExchangable _exchangable;
        private readonly IBackendInventory _inventory; //  Необходим только для метода Add и его валидного поведения.
        private Selrolor.Zombicide.Backend.Generic.BackendLazyLink<Types.IRarity> rarityLazyLink;

        public BackendCurrency(BaseResource serverItem, BackendData backendData) : base(serverItem, backendData)
        {
            _inventory = backendData.Inventory;
            Group = ConstantsCurrencies.GetGroupById(Id);
            // Only the gold id gets an exchange helper; any other currency leaves it null, which
            // the exchange members treat as not exchangeable.
            _exchangable = string.Equals(Id, ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gold)) ? new BackendCurrencyExchangable(serverItem, backendData) : null;
            // With no "rarity" key in the properties, the currency counts as common.
            string rarityId = Properties.ContainsKey("rarity") ? BackendHelpers.GetStringSafely(Properties, "rarity") : ConstantsRarities.GetRarityId(ConstantsRarities.Rarities.common);
            // Only the id is stored here; the rarity itself is looked up in backendData.Rarities
            // when Rarity is read.
            rarityLazyLink = new BackendLazyLink<Types.IRarity>(rarityId, backendData.Rarities, null);
        }

        public IPromise<IBackendInventoryChanges> Add(int quantity)
        {
            // Quantity is cast to uint for the inventory call; without an inventory the promise is
            // rejected instead of throwing.
            return _inventory != null
                ? _inventory.DirectModification.AddToInventory(Id, (uint) quantity).Then(Promise<IBackendInventoryChanges>.Resolved)
                : Promise<IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)));
        }

        public ConstantsCurrencies.Group Group { get; private set; }

        public IPromise<IBackendInventoryChanges> Exchange(string exchangeFor, int quantity)
        {
            return _exchangable != null
                ? _exchangable.Exchange(exchangeFor, quantity)
                : Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException(string.Format("Exchange of {{{0}}} to {{{1}}} is unavailable", Id, exchangeFor)));
        }

        public IPrice GetExchangePrice(string exchangeFor, int quantity)
        {
            // Returns null, not an empty price, for currencies other than gold.
            return _exchangable?.GetExchangePrice(exchangeFor, quantity);
        }

        public TradePossibilityState GetExchangePossibilityState(string exchangeFor, int quantity)
        {
            // Non-gold currencies always report unavailable rather than failing.
            return _exchangable != null ? _exchangable.GetExchangePossibilityState(exchangeFor, quantity) : TradePossibilityState.unavailable;
        }

        public IRarity Rarity
        {
            get
            {
                return rarityLazyLink.Value;
            }
        }
    }
}
