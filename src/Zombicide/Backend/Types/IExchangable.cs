/*
 * An item that can be exchanged for another item by id. The price and possibility queries take the
 * same target and quantity as the exchange itself.
 */
using Selrolor.Zombicide.Backend.Inventories;
using RSG;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IExchangable :
        ITradable,
        IId,
        INotifyPropertyChanged
    {
        IPromise<IBackendInventoryChanges> Exchange(string exchangeFor, int quantity);
        IPrice GetExchangePrice(string exchangeFor, int quantity);
        TradePossibilityState GetExchangePossibilityState(string exchangeFor, int quantity);
    }
}
