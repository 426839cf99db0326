/*
 * Contract for selling a tradable item; the price, possibility check and the sale itself each take
 * a trade mode that defaults to Regular.
 */
using Selrolor.Zombicide.Backend.Inventories;
using RSG;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface ISellable : ITradable
	{
		IPrice GetSellPrice(TradeMode mode = TradeMode.Regular);
		TradeState GetSellState();
		TradePossibilityState GetSellPossibilityState(TradeMode mode = TradeMode.Regular);
		IPromise<IBackendInventoryChanges> Sell(TradeMode mode = TradeMode.Regular);
	}
}
