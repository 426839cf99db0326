/*
 * Internal in-app purchase manager that lists store products and their definitions, starts a
 * purchase whose promise resolves with the product, and confirms purchases.
 */
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Purchases
{
	internal interface IIAPManager : IInitializable
	{
		ICollection<Product> Products { get; }
		ICollection<ProductDefinition> ProductsDefinitions { get; }

		void ConfirmPurchase(Product product);
		IPromise<Product> PromisePurchaseProduct(Product product);
	}
}
