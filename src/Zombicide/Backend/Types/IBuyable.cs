using Selrolor.Zombicide.Backend.Inventories;
using RSG;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// Implements features to check and buy item
    /// </summary>
    public interface IBuyable :
        ITradable,
        IId,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Buys an item
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular);

        /// <summary>
        /// Return price that the buying process is calculated from
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular);

        /// <summary>
        /// Return buy possibility state (enough money etc.)
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular);

        /// <summary>
        /// Return buy state (By level, inventory, irremovable etc.)
        /// </summary>
        /// <returns></returns>
        TradeState GetBuyState();
    }
}
