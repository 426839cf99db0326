/*
 * Wraps a string id so it can be passed where an IId is expected, and derives that id from many
 * kinds of backend objects. GetObjectId tries typed ids first, then the label or id keys of a raw
 * payload dictionary, and finally the object's text. The text is stripped of surrounding braces,
 * so it undoes the braces that BackendId.ToString adds.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
  public class BackendId : IId
  {
    public BackendId(string id)
    {
      Id = id;
    }
    
    /// <summary>
    /// The id is resolved once, when the object is built. A null source gives a null Id.
    /// </summary>
    public BackendId(object source) : this(GetObjectId(source))
    {
    }
    
    public string Id { get; private set; }

    public override string ToString()
    {
      return string.Format("{{{0}}}", Id);
    }

    /// <summary>
    /// The checks run in a fixed order, and the first matching interface or type wins.
    /// </summary>
    public static string GetObjectId(object value)
    {
      if (value == null)
      {
        return null;
      }
      
      var id = value as IId;
      if (id != null)
      {
        return id.Id;
      }
      
      var mutableItem = value as IBackendMutableItem;
      if (mutableItem != null)
      {
        return mutableItem.Id;
      }
      
      var inventoryItem = value as IBackendInventoryItem;
      if (inventoryItem != null)
      {
        return inventoryItem.Id;
      }
      
      var baseResource = value as BaseResource;
      if (baseResource != null)
      {
        return baseResource.Label;
      }
      
      var entity = value as Entity;
      if (entity != null)
      {
        return entity.Id;
      }
      
      var dictionary = value as IDictionary<string, object>;
      if (dictionary != null)
      {
        object dictionaryValue;
        // The label key wins over the id key. An id is accepted only as a string or a long, and
        // any other id type falls through to the text of the dictionary.
        if (dictionary.TryGetValue(ResourceFields.Label.Value, out dictionaryValue) && dictionaryValue is string)
        {
          return (string) dictionaryValue;
        }
        
        if (dictionary.TryGetValue(ResourceFields.Id.Value, out dictionaryValue))
        {
          if (dictionaryValue is string)
          {
            return (string) dictionaryValue;
          }
          if (dictionaryValue is long)
          {
            return ((long) dictionaryValue).ToString();
          }
        }
      }
      // Text wrapped in braces has them removed, so "{abc}" gives "abc".
      var str = value.ToString(); 
      return str.StartsWith("{") && str.EndsWith("}") ? str.Substring(1, str.Length - 2) : str;
    }

    public static string GetObjectPath(object parent, object value)
    {
      // Joins both ids with a slash, for example "p/v". A null argument gives an empty segment,
      // such as "/v".
      return string.Format("{0}/{1}", GetObjectId(parent), GetObjectId(value));
    }
  }
}
