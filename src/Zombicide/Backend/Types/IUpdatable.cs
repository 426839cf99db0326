/*
 * Contract for updating a tradable item; the price, possibility check and the update itself take a
 * trade mode defaulting to Regular, and changes come back through a promise.
 */
using Selrolor.Zombicide.Backend.Inventories;
using RSG;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface IUpdatable : ITradable
	{
		IPrice GetUpdatePrice(TradeMode mode = TradeMode.Regular);
		TradePossibilityState GetUpdatePossibilityState(TradeMode mode = TradeMode.Regular);
		TradeState GetUpdateState();
		IPromise<IBackendInventoryChanges> Update(TradeMode mode = TradeMode.Regular);
	}
}
