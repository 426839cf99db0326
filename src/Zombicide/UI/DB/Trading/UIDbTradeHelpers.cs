/*
 * Resolves trade information for any bound object by switching on the trade operation and casting
 * the target to IBuyable, IUpdatable or ISellable. Each helper returns the price, trade state or
 * possibility state. If the target lacks the matching interface, it falls back to null or the
 * unavailable state. An operation other than Buy, Update or Sell logs an error, using the optional
 * Unity object as the log context, and gets the same fallback.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public static class UIDbTradeHelpers
    {
        /// <summary>
        /// A null target, or one of the wrong type, gives null without logging; the views here
        /// treat a null price as no cost.
        /// </summary>
        public static IPrice GetPrice(object target, TradeOperation tradeOperation, TradeMode tradeMode, Object context = null)
        {
            switch(tradeOperation)
            {
                case TradeOperation.Buy:
                    IBuyable buyable = target as IBuyable;
                    return buyable?.GetBuyPrice(tradeMode);

                case TradeOperation.Update:
                    IUpdatable updatable = target as IUpdatable;
                    return updatable?.GetUpdatePrice(tradeMode);

                case TradeOperation.Sell:
                    ISellable sellable = target as ISellable;
                    return sellable?.GetSellPrice(tradeMode);

                // Reached only for values outside the three handled cases, such as a number cast
                // from another enum.
                default:
                    Debug.LogError("[UI][DB] Selected unsupported trading operation", context);
                    break;
            }

            return null;
        }

        /// <summary>
        /// Declared as an extension on object, so target.GetTradeState(operation) works as well as
        /// the static call.
        /// </summary>
        public static TradeState GetTradeState(this object target, TradeOperation tradeOperation, Object context = null)
        {
            switch(tradeOperation)
            {
                case TradeOperation.Buy:
                    IBuyable buyable = target as IBuyable;
                    return buyable != null ? buyable.GetBuyState() : TradeState.unavailable;

                case TradeOperation.Update:
                    IUpdatable updatable = target as IUpdatable;
                    return updatable != null ? updatable.GetUpdateState() : TradeState.unavailable;

                case TradeOperation.Sell:
                    ISellable sellable = target as ISellable;
                    return sellable != null ? sellable.GetSellState() : TradeState.unavailable;

                default:
                    Debug.LogError("[UI][DB] Selected unsupported trading operation", context);
                    break;
            }

            return TradeState.unavailable;
        }

        /// <summary>
        /// Same dispatch as GetTradeState, but it passes the mode, so affordability can differ
        /// between modes such as Speedup.
        /// </summary>
        public static TradePossibilityState GetTradePossibilityState(object target, TradeOperation tradeOperation, TradeMode tradeMode, Object context = null)
        {
            switch(tradeOperation)
            {
                case TradeOperation.Buy:
                    IBuyable buyable = target as IBuyable;
                    return buyable != null ? buyable.GetBuyPossibilityState(tradeMode) : TradePossibilityState.unavailable;

                case TradeOperation.Update:
                    IUpdatable updatable = target as IUpdatable;
                    return updatable != null ? updatable.GetUpdatePossibilityState(tradeMode) : TradePossibilityState.unavailable;

                case TradeOperation.Sell:
                    ISellable sellable = target as ISellable;
                    return sellable != null ? sellable.GetSellPossibilityState(tradeMode) : TradePossibilityState.unavailable;

                default:
                    Debug.LogError("[UI][DB] Selected unsupported trading operation", context);
                    break;
            }

            return TradePossibilityState.unavailable;
        }
    }
}
