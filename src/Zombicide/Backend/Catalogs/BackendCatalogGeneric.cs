/*
 * Exposes a sorted string-keyed collection as a read-only dictionary through the generic and
 * non-generic dictionary and collection interfaces. Every member calls the abstract GetItems again
 * and forwards to the SortedList it returns, so a subclass decides whether that list is cached or
 * rebuilt. Because each call fetches the list anew, two separate calls such as Count and the
 * indexer can see different lists if GetItems rebuilds in between. Members that would change
 * contents throw NotImplementedException, and both IsReadOnly properties report true.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Catalogs
{

public abstract class BackendCatalogGeneric<TItem> : IBackendCatalogGeneric<TItem>
	{
	protected BackendCatalogGeneric()
		{
		}


	/// <summary>
	/// Called by every member on every access. Key order follows the returned list's comparer.
	/// </summary>
	protected abstract SortedList<String, TItem> GetItems();


	/// <summary>
	/// A missing key throws KeyNotFoundException, as SortedList does; use TryGetValue when the key
	/// may be absent.
	/// </summary>
	public TItem this[String key]
		{
		get { return GetItems()[key]; }
		}


	public IComparer<String> Comparer
		{
		get { return GetItems().Comparer; }
		}


	public Int32 Count
		{
		get { return GetItems().Count; }
		}


	/// <summary>
	/// Keys and Values are the lists of the SortedList returned by this call, in key order.
	/// </summary>
	public IList<String> Keys
		{
		get { return GetItems().Keys; }
		}


	public IList<TItem> Values
		{
		get { return GetItems().Values; }
		}


	public Boolean ContainsKey(String key)
		{
		return GetItems().ContainsKey(key);
		}


	public Boolean ContainsValue(TItem value)
		{
		return GetItems().ContainsValue(value);
		}


	/// <summary>
	/// The debugger steps over this method instead of into it.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public IEnumerator<KeyValuePair<String, TItem>> GetEnumerator()
		{
		return GetItems().GetEnumerator();

		}
		

	/// <summary>
	/// Gives -1 when the key is absent.
	/// </summary>
	public Int32 IndexOfKey(String key)
		{
		return GetItems().IndexOfKey(key);
		}
		

	public Int32 IndexOfValue(TItem value)
		{
		return GetItems().IndexOfValue(value);
		}
		

	public Boolean TryGetValue(String key, out TItem value)
		{
		return GetItems().TryGetValue(key, out value);
		}


	#region IEnumerable interface implemenation
	IEnumerator IEnumerable.GetEnumerator()
		{
		return ((IEnumerable)GetItems()).GetEnumerator();
		}
	#endregion


	#region ICollection interface implementation
	Int32 ICollection.Count { get { return ((ICollection)GetItems()).Count; } }


	Boolean ICollection.IsSynchronized { get { return ((ICollection)GetItems()).IsSynchronized; } }


	Object ICollection.SyncRoot { get { return ((ICollection)GetItems()).SyncRoot; } }


	void ICollection.CopyTo(Array array, Int32 index)
		{
		((ICollection)GetItems()).CopyTo(array, index);
		}
	#endregion


	#region IDictionary interface implementation
	/// <summary>
	/// Reads go through, and writes throw, keeping the catalog read-only.
	/// </summary>
	Object IDictionary.this[Object key]
		{
		get
			{
			return ((IDictionary)GetItems())[key];
			}
		set
			{
			throw new System.NotImplementedException();
			}
		}


	/// <summary>
	/// This reports the SortedList's own fixed-size flag, while IsReadOnly below is always true
	/// because every mutator throws.
	/// </summary>
	Boolean IDictionary.IsFixedSize { get { return ((IDictionary)GetItems()).IsFixedSize; } }


	Boolean IDictionary.IsReadOnly { get { return true; } }


	ICollection IDictionary.Keys { get { return ((IDictionary)GetItems()).Keys; } }


	ICollection IDictionary.Values { get { return ((IDictionary)GetItems()).Values; } }


	void IDictionary.Add(Object key, Object value)
		{
		throw new System.NotImplementedException();
		}


	void IDictionary.Clear()
		{
		throw new System.NotImplementedException();
		}


	Boolean IDictionary.Contains(Object key)
		{
		return ((IDictionary)GetItems()).Contains(key);
		}


	IDictionaryEnumerator IDictionary.GetEnumerator()
		{
		return ((IDictionary)GetItems()).GetEnumerator();
		}


	void IDictionary.Remove(Object key)
		{
		throw new System.NotImplementedException();
		}
	#endregion


	#region ICollection<KeyValuePair<String, Value>> interface implementation
	Int32 ICollection<KeyValuePair<String, TItem>>.Count { get { return ((ICollection<KeyValuePair<String, TItem>>)GetItems()).Count; } }


	/// <summary>
	/// Always true because Add, Clear and Remove on this interface throw.
	/// </summary>
	Boolean ICollection<KeyValuePair<String, TItem>>.IsReadOnly { get { return true; } }


	void ICollection<KeyValuePair<String, TItem>>.Add(KeyValuePair<String, TItem> item)
		{
		throw new System.NotImplementedException();
		}


	void ICollection<KeyValuePair<String, TItem>>.Clear()
		{
		throw new System.NotImplementedException();
		}


	Boolean ICollection<KeyValuePair<String, TItem>>.Contains(KeyValuePair<String, TItem> item)
		{
		return ((ICollection<KeyValuePair<String, TItem>>)GetItems()).Contains(item);
		}


	void ICollection<KeyValuePair<String, TItem>>.CopyTo(KeyValuePair<String, TItem>[] array, Int32 arrayIndex)
		{
		((ICollection<KeyValuePair<String, TItem>>)GetItems()).CopyTo(array, arrayIndex);
		}


	Boolean ICollection<KeyValuePair<String, TItem>>.Remove(KeyValuePair<String, TItem> item)
		{
		throw new System.NotImplementedException();
		}


	IEnumerator<KeyValuePair<String, TItem>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<System.String, TItem>>.GetEnumerator()
		{
		return ((ICollection<KeyValuePair<String, TItem>>)GetItems()).GetEnumerator();
		}
	#endregion


	#region IDictionary<String, Value> interface implementation
	TItem IDictionary<String, TItem>.this[String key]
		{
		get
			{
			return ((IDictionary<String, TItem>)GetItems())[key];
			}
		set
			{
			throw new System.NotImplementedException();
			}
		}

	
	ICollection<String> IDictionary<String, TItem>.Keys { get { return ((IDictionary<String, TItem>)GetItems()).Keys; } }


	ICollection<TItem> IDictionary<String, TItem>.Values { get { return ((IDictionary<String, TItem>)GetItems()).Values; } }


	void IDictionary<String, TItem>.Add(String key, TItem value)
		{
		throw new System.NotImplementedException();
		}


	Boolean IDictionary<String, TItem>.ContainsKey(String key)
		{
		return ((IDictionary<String, TItem>)GetItems()).ContainsKey(key);
		}


	Boolean IDictionary<String, TItem>.Remove(String key)
		{
		throw new System.NotImplementedException();
		}


	Boolean IDictionary<String, TItem>.TryGetValue(String key, out TItem value)
		{
		return ((IDictionary<String, TItem>)GetItems()).TryGetValue(key, out value);
		}
	#endregion

	}
	
	
/// <summary>
/// Limits the item type to catalog items and adds no members of its own.
/// </summary>
public abstract class BackendCatalog<TItem> : BackendCatalogGeneric<TItem>, IBackendCatalog<TItem>  where TItem : IBackendCatalogItem
	{
	protected BackendCatalog() 
		{ 
		}

	}

}
