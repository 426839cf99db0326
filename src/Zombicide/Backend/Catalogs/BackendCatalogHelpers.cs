/*
 * These lookups return default(TItem) instead of throwing when the catalog or key is null or the
 * key is absent. The catalog overload casts to IDictionary to reach its TryGetValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Catalogs
{

public static class BackendCatalogHelpers
	{
	public static TItem GetItemSafely<TItem>(this IDictionary<String, TItem> catalog, string key)
		{
		TItem res;
		return catalog != null && key != null && catalog.TryGetValue(key, out res) ? res : default(TItem);
		}


	public static TItem GetItemSafely<TItem>(this IBackendCatalog<TItem> catalog, string key) where TItem : IBackendCatalogItem
		{
		TItem res;
		return catalog != null && key != null && ((IDictionary<String, TItem>)catalog).TryGetValue(key, out res) ? res : default(TItem);
		}
	}

}
