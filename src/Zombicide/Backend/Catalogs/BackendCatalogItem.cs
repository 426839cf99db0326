/*
 * Holds an item Id, given directly or taken from a source object through BackendId.GetObjectId; a
 * null source gives a null Id.
 */
using System;

namespace Selrolor.Zombicide.Backend.Catalogs
{

public class BackendCatalogItem : IBackendCatalogItem
	{
	public BackendCatalogItem(String id)
		{
		Id = id;
		}


	public BackendCatalogItem(Object source): this(source != null ? BackendId.GetObjectId(source) : null)
		{
		}


	public String Id { get; private set; }


	public override String ToString()
		{
		// The doubled braces are literal, so an Id of abc prints as "{abc}".
		return string.Format("{{{0}}}", Id);
		}
	}

}
