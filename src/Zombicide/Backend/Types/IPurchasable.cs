/*
 * Contract for a tradable item that can be bought, with Purchase returning the resulting inventory
 * changes through a promise.
 */
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Purchases;
using RSG;
using System.Runtime.CompilerServices;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface IPurchasable : ITradable
	{
		IPromise<IBackendInventoryChanges> Purchase();
		BackendPurchaseStatus GetPurchaseStatus();
	}
}
