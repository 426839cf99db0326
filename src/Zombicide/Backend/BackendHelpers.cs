/*
 * Static helpers that read loosely typed server payloads (nested IDictionary<string, object> and
 * List<object> trees) into typed values, and that split labels, parse timestamps, decode byte
 * content and wrap promises. Most readers follow one pattern. A null dictionary or a missing key
 * yields null or a default, while a present key is cast or converted, so a value of the wrong
 * shape throws rather than being skipped. Higher-level accessors such as GetContentSafely and
 * GetPricesSafely name a payload key and delegate to GetValueSafely. The string splitters all come
 * down to GetPartOfString, which counts separators from the front, or GetLastPartOfString, which
 * counts from the back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.Logging;
using Selrolor.Playlive.Utils;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
  public static class BackendHelpers
  {
    /// <summary>
    /// DATE_FORMAT and DATETIME_FORMAT hold the same pattern. ConvertToDateTime chooses a pattern
    /// by comparing the input length with each pattern's length, which works because every pattern
    /// character stands for exactly one input character: 20 characters for these two and 24 for
    /// TIMESTAMP_FORMAT.
    /// </summary>
    public const string DATE_FORMAT = "yyyy-MM-ddTHH:mm:ssZ";
    public const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ssZ";
    public const string TIMESTAMP_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFZ";

    public static string GenerateId()
    {
      // The "N" format gives 32 hex digits with no hyphens or braces.
      return Guid.NewGuid().ToString("N");
    }

    public static string GenerateIdempotencyId()
    {
      // Each call returns a new random id from the same generator as GenerateId.
      return GenerateId();
    }

    public static int? GetCountSafely(Inventory inventory, string key)
    {
      return inventory != null ? GetCountSafely(inventory.Items, key) : null;
    }

    public static int? GetCountSafely(IDictionary<string, uint> dictionary, string key)
    {
      uint count;
      if (dictionary != null && dictionary.TryGetValue(key, out count))
      {
        // The explicit uint-to-int cast does not clamp. Unlike ConvertToIntSafely, it never turns
        // a too-large count into 0.
        return (int) count;
      }

      return null;
    }
    
    public static string GetFirstPartOfString(string value, string separator = "_")
    {
      return GetPartOfString(value, 0, separator);
    }
    
    public static string GetSecondPartOfString(string value, string separator = "_")
    {
      return GetPartOfString(value, 1, separator);
    }
    
    /// <summary>
    /// Penultimate means index 1 counted from the end: "a_b_c" gives "b".
    /// </summary>
    public static string GetPenultPartOfString(string value, string separator = "_")
    {
      return GetLastPartOfString(value, 1, separator);
    }
    
    public static string GetLastPartOfString(this string value, string separator = "_")
    {
      return GetLastPartOfString(value, 0, separator);
    }

    /// <summary>
    /// Returns the zero-based part-th segment between separators, or an empty string when value is
    /// empty, part is negative, or there are too few separators. The loop starts at
    /// -separator.Length so that the first segment begins at index 0. Trace for "a_b_c" with part
    /// 1: end becomes 1, then 3, so the result is Substring(2, 1), which is "b". With part 2 the
    /// next search finds nothing while part has just reached -1, so end becomes the string length
    /// and the result is "c".
    /// </summary>
    public static string GetPartOfString(string value, int part, string separator = "_")
    {
      if (string.IsNullOrEmpty(value))
      {
        return string.Empty;
      }

      if (part < 0)
      {
        return string.Empty;
      }
      
      var start = 0;
      var end = -separator.Length;
      do
      {
        start = end;
        // The search begins past the previous separator, so adjacent separators produce empty
        // segments instead of being skipped.
        end = value.IndexOf(separator, start + separator.Length, StringComparison.Ordinal);
      } while (--part >= 0 && end != -1);
      // This case covers the requested segment being the last one, which has no trailing
      // separator, so it runs to the end of the string. If part is still 0 or more here, there
      // were too few segments and end stays -1.
      if (part == -1 && end == -1)
      {
        end = value.Length;
      }
      return end != -1 ? value.Substring(start + separator.Length, end - start - separator.Length) : string.Empty;
    }

    /// <summary>
    /// Mirror of GetPartOfString that walks separators backwards from the end, with part 0 being
    /// the last segment. Trace for "a_b_c" with part 2: start takes the values 3, 1 and then -1,
    /// leaving end at 1. Start is then set to -separator.Length, so the result is Substring(0, 1),
    /// which is "a".
    /// </summary>
    public static string GetLastPartOfString(string value, int part,string separator = "_")
    {
      if (string.IsNullOrEmpty(value))
      {
        return string.Empty;
      }

      if (part < 0)
      {
        return string.Empty;
      }
      
      var end = 0;
      var start = value.Length;
      do
      {
        end = start;
        start = value.LastIndexOf(separator, end - 1, StringComparison.Ordinal);
      } while (--part >= 0 && start != -1);
      if (part == -1 && start == -1)
      {
        // Reaching the first segment leaves no separator in front of it. Setting start to
        // -separator.Length makes start + separator.Length equal 0.
        start = -separator.Length;
      }

      return start != -1 ? value.Substring(start + separator.Length, end - start - separator.Length) : string.Empty;
    }

    /// <summary>
    /// Each concrete resource type keeps its content in its own typed Content member, so the method
    /// checks the type before reading it. FileHandler returns null, so it never reaches the generic
    /// fallback. Any other resource is turned into a dictionary and its "content" key is read.
    /// </summary>
    public static IDictionary<string, object> GetContentSafely(BaseResource resource)
    {
      if (object.ReferenceEquals(resource, null))
      {
        return null;
      }

      var item = resource as Item;
      if (!object.ReferenceEquals(item, null))
      {
        return item.Content.ToDictionary();
      }
      
      var setting = resource as Setting;
      if (!object.ReferenceEquals(setting, null))
      {
        return setting.Content.ToDictionary();
      }
      
      var achievement = resource as Achievement;
      if (!object.ReferenceEquals(achievement, null))
      {
        return achievement.Content.ToDictionary();
      }
      
      var customResource = resource as CustomResource;
      if (!object.ReferenceEquals(customResource, null))
      {
        // Here Content is read through an "as" cast, so content that is not a string-keyed
        // dictionary gives null instead of throwing.
        return customResource.Content as IDictionary<string, object>;
      }
      
      var fileHandler = resource as FileHandler;
      if (!object.ReferenceEquals(fileHandler, null))
      {
        return null;
      }
      
      var gachaConfig = resource as GachaConfig;
      if (!object.ReferenceEquals(gachaConfig, null))
      {
        return gachaConfig.Content.ToDictionary();
      }
      
      var iapPackage = resource as IAPPackage;
      if (!object.ReferenceEquals(iapPackage, null))
      {
        return iapPackage.Content.ToDictionary();
      }
      
      var itemPackage = resource as ItemPackage;
      if (!object.ReferenceEquals(itemPackage, null))
      {
        return itemPackage.Content.ToDictionary();
      }
      
      var leagueConfiguration = resource as LeaguesConfiguration;
      if (!object.ReferenceEquals(leagueConfiguration, null))
      {
        return leagueConfiguration.Content.ToDictionary();
      }
      
      var periodicRewardConfiguration = resource as PeriodicRewardConfiguration;
      if (!object.ReferenceEquals(periodicRewardConfiguration, null))
      {
        return periodicRewardConfiguration.Content.ToDictionary();
      }
      
      var promotionPackage = resource as PromotionPackage;
      if (!object.ReferenceEquals(promotionPackage, null))
      {
        return promotionPackage.Content.ToDictionary();
      }
      
      var currency = resource as Currency;
      if (!object.ReferenceEquals(currency, null))
      {
        return currency.Content.ToDictionary();
      }

      return GetContentSafely(resource.ToDictionary());
    }
    
    public static IDictionary<string, object> GetContentSafely(IBackendInventoryCatalogItem item)
    {
      return item != null ? GetContentSafely(item.ServerResource) : null;
    }

    public static IDictionary<string, object> GetContentSafely(IDictionary<string, object> dictionary)
    {
      return GetValueSafely<IDictionary<string, object>>(dictionary, "content");
    }
    
    public static IDictionary<string, object> GetPrice(IList<object> list, int index)
    {
      return GetListItemSafely<IDictionary<string, object>>(list, index);
    }

    public static IList<object> GetPricesSafely(IDictionary<string, object> dictionary)
    {
      // The "price" key wins. "prices" is read only when "price" is missing or holds null.
      return GetValueSafely<IList<object>>(dictionary, "price") ??
             GetValueSafely<IList<object>>(dictionary, "prices");
    }
    
    public static IList<object> GetSellPricesSafely(IDictionary<string, object> dictionary)
    {
      return GetValueSafely<IList<object>>(dictionary, "sell_price");
    }
    
    public static IList<object> GetUpgradePriceSafely(IDictionary<string, object> dictionary)
    {
      return GetValueSafely<IList<object>>(dictionary, "upgrade_prices");
    }

    /// <summary>
    /// Every element must be a string-keyed dictionary, or the cast throws. An empty list gives an
    /// empty result and a null list gives null.
    /// </summary>
    public static List<AddedValue> GetAddedValues(IList<object> list)
    {
      if (list == null)
      {
        return null;
      }
      
      var content = new List<AddedValue>();
      for (var i = 0; i < list.Count; i++)
      {
        content.Add(AddedValue.FromDictionary((IDictionary<string, object>) list[i]));
      }
      return content;
    }

    public static IList<object> GetPackageItemsSafely(IDictionary<string, object> dictionary)
    {
      // "items" is tried first, then "added_value".
      return GetValueSafely<IList<object>>(dictionary, "items") ??
             GetValueSafely<IList<object>>(dictionary, "added_value");
    }

    public static IDictionary<string, object> GetAutorefillSafely(IDictionary<string, object> dictionary)
    {
      return GetDictionarySafely(dictionary, "autorefill");
    }

    public static IDictionary<string, object> GetProducesSafely(IDictionary<string, object> dictionary)
    {
      return GetDictionarySafely(dictionary, "produces");
    }

    public static IDictionary<string, object> GetPropertiesSafely(IBackendInventoryCatalogItem item)
    {
      return item != null ? GetPropertiesSafely(item.ServerResource) : null;
    }
    
    public static IDictionary<string, object> GetPropertiesSafely(BaseResource resource)
    {
      return resource?.Properties;
    }
    
    public static IDictionary<string, object> GetPropertiesSafely(IDictionary<string, object> dictionary)
    {
      // The stored value must be a concrete Dictionary<string, object>, so a different IDictionary
      // implementation under "properties" makes the cast throw.
      return GetValueSafely<Dictionary<string, object>>(dictionary, "properties");
    }

    /// <summary>
    /// A missing key or null dictionary gives null. A key that is present but holds null gives
    /// false, because Convert treats null as the default. The same holds for the numeric getters
    /// that follow, which give 0.
    /// </summary>
    public static bool? GetBoolSafely(this IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return Convert.ToBoolean(value);
      }
      return null;
    }

    public static decimal? GetDecimalSafely(this IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return Convert.ToDecimal(value);
      }
      return null;
    }

    public static int? GetIntSafely(this IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        // Convert.ToInt32 rounds fractional numbers to the nearest integer, ties to even, and
        // throws on out-of-range values or text that is not a number.
        return Convert.ToInt32(value);
      }
      return null;
    }

    public static uint? GetUintSafely(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return Convert.ToUInt32(value);
      }
      return null;
    }

    public static object GetObjectSafely(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return value;
      }
      return null;
    }

    public static DateTime? GetDateTimeSafely(this IDictionary<string, object> dictionary, string key)
    {
      var val = GetStringSafely(dictionary, key);
      // A missing, null or empty string gives null instead of default(DateTime).
      return !string.IsNullOrEmpty(val) ? new DateTime?(ConvertToDateTime(val)) : null;
    }
    
    public static Dictionary<string, int> GetIntsDictionarySafely(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        // The value must be a concrete Dictionary<string, object>. Each entry is converted on its
        // own, so one value that cannot be converted throws for the whole call.
        return ((Dictionary<string, object>) value).ToDictionary(kv => kv.Key, kv => Convert.ToInt32(kv.Value));
      }
      return null;
    }
    
    public static Dictionary<string, string> GetStringsDictionarySafely(this IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return ((Dictionary<string, object>) value).ToDictionary(kv => kv.Key, kv => (string) kv.Value);
      }
      return null;
    }
    
    public static List<decimal> GetDecimalsListSafely(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        // This and the other list getters need the stored value to be exactly List<object>. Any
        // other list type makes the cast throw.
        return ((List<object>) value).ConvertAll(Convert.ToDecimal);
      }
      return null;
    }

    public static List<int> GetIntsListSafely(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return ((List<object>) value).ConvertAll(Convert.ToInt32);
      }
      return null;
    }
    
    public static List<bool> GetBoolsListSafely(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return ((List<object>) value).ConvertAll(Convert.ToBoolean);
      }
      return null;
    }
    
    public static List<T> GetListOfSafely<T>(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        // Cast<T> unboxes without converting, so a boxed long read as int throws. Use the
        // ConvertAll variants for numeric conversion.
        return ((List<object>) value).Cast<T>().ToList();
      }
      return null;
    }

    public static List<string> GetStringsListSafely(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return ((List<object>) value).ConvertAll(Convert.ToString);
      }
      return null;
    }
    
    public static HashSet<string> GetStringsHashSetSafely(IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return new HashSet<string>(((IEnumerable<object>) value).Cast<string>());
      }
      return null;
    }
    
    public static IList<IDictionary<string, object>> GetDictionariesListSafely(this IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return ((List<object>) value).ConvertAll(input => (IDictionary<string, object>) input);
      }
      return null;
    }
    
    public static List<object> GetListSafely(this IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return (List<object>) value;
      }
      return null;
    }

    public static T GetListItemSafely<T>(this IList<object> list, int index)
    {
      // An out-of-range index or a null list gives default(T), but an element of the wrong type
      // still throws on the cast.
      return list != null && index >= 0 && index < list.Count ? (T) list[index] : default(T);
    }

    public static T GetListItemSafely<T>(IList<T> list, int index)
    {
      return  list != null && index >= 0 && index < list.Count ? list[index] : default(T);
    }

    public static Dictionary<string, object> GetDictionarySafely(this IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return (Dictionary<string, object>) value;
      }
      return null;
    }

    public static string GetStringSafely(this IDictionary<string, object> dictionary, string key)
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return Convert.ToString(value);
      }
      return null;
    }

    public static T GetValueSafely<T>(this IDictionary<string, object> dictionary, string key, T defaultValue = default(T))
    {
      object value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        // The cast does no conversion, so a value stored as long read as int throws
        // InvalidCastException. A stored null yields null for reference types.
        return (T) value;
      }
      return defaultValue;
    }

    public static TValue GetValueSafely<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue @default = default(TValue))
    {
      TValue value;
      if (dictionary != null && dictionary.TryGetValue(key, out value))
      {
        return value;
      }
      return @default;
    }

    /// <summary>
    /// Adds one entry only when value is not null. Like dictionary.Add, it throws when the key is
    /// already present.
    /// </summary>
    public static void AddIfNotNullRange<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
      if (dictionary == null)
        throw new ArgumentNullException(nameof (dictionary));
      if (value == null)
        return;
      dictionary.Add(key, value);
    }
    
    public static void AddIfNotNullOrEmpty<TKey>(IDictionary<TKey, object> dictionary, TKey key, string value)
    {
      if (dictionary == null)
      {
        throw new ArgumentNullException(nameof(dictionary));
      }
      if (!string.IsNullOrEmpty(value))
      {
        dictionary.Add(key, value);
      }
    }
    
    public static void AddIfNotNullOrEmpty<TKey>(IDictionary<TKey, string> dictionary, TKey key, string value)
    {
      if (dictionary == null)
      {
        throw new ArgumentNullException(nameof(dictionary));
      }
      if (!string.IsNullOrEmpty(value))
      {
        dictionary.Add(key, value);
      }
    }
    
    public static bool IsNullOrEmpty(ICollection value)
    {
      return value == null || value.Count == 0;
    }

    public static bool IsNullOrEmpty<T>(ICollection<T> value)
    {
      return value == null || value.Count == 0;
    }
    
    public static void AddIfNotNullOrEmpty<TKey, TCollectionValue>(IDictionary<TKey, object> dictionary, TKey key, ICollection<TCollectionValue> value)
    {
      if (dictionary == null)
      {
        throw new ArgumentNullException(nameof(dictionary));
      }
      if (value != null && value.Count != 0)
      {
        dictionary.Add(key, value);
      }
    }
    
    public static void AddIfNotNullOrEmpty<TKey, TCollectionValue>(IDictionary<TKey, ICollection<TCollectionValue>> dictionary, TKey key, ICollection<TCollectionValue> value)
    {
      if (dictionary == null)
      {
        throw new ArgumentNullException(nameof(dictionary));
      }
      if (value != null && value.Count != 0)
      {
        dictionary.Add(key, value);
      }
    }
    
    public static void AddRange<TKey, TValue>(IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> range)
    {
      if (dictionary == null)
        throw new ArgumentNullException(nameof (dictionary));
      if (range == null)
        throw new ArgumentNullException(nameof (range));
      // Entries are added in order. A duplicate key throws partway through, and the entries before
      // it stay added.
      foreach (KeyValuePair<TKey, TValue> keyValuePair in range)
        dictionary.Add(keyValuePair.Key, keyValuePair.Value);
    }

    public static bool ContainsKeySafely<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
      if (dictionary == null)
      {
        return false;
      }

      return dictionary.ContainsKey(key);
    }

    public static void RemoveKeySafely<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key)
    {
      if (dictionary == null)
      {
        return;
      }

      // Checking the key first means a missing key is a no-op.
      if (dictionary.ContainsKey(key))
      {
        dictionary.Remove(key);
      }
    }
    
    /// <summary>
    /// An empty input gives default(DateTime), which is not a null result. A 20-character input is
    /// parsed with the date pattern, a 24-character input with the timestamp pattern, and any other
    /// length is passed to Utils.FromISODateTimeFormat. A fixed-pattern input that fails to match
    /// throws FormatException.
    /// </summary>
    public static DateTime ConvertToDateTime(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return default(DateTime);
      }

      var count = value.Length;
      if (count == DATE_FORMAT.Length)
      {
        // SpecifyKind marks the parsed value as UTC whatever kind ParseExact assigned.
        return DateTime.SpecifyKind(DateTime.ParseExact(value, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal), DateTimeKind.Utc);
      }
      else if (count == DATETIME_FORMAT.Length)
      {
        return DateTime.SpecifyKind(DateTime.ParseExact(value, DATETIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal), DateTimeKind.Utc);
      }
      else if (count == TIMESTAMP_FORMAT.Length)
      {
        return DateTime.SpecifyKind(DateTime.ParseExact(value, TIMESTAMP_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal), DateTimeKind.Utc);
      }
      else
      {
        return Utils.FromISODateTimeFormat(value);
      }
    }

    public static string ConvertToString(this DateTime value)
    {
      // The output has no fractional seconds, so it is 20 characters and ConvertToDateTime parses
      // it with the first pattern. Milliseconds do not survive a round trip.
      return value.ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture);
    }

    public static int ConvertToIntSafely(object value)
    {
      try
      {
        // Any conversion failure gives 0. For example, "abc", or 3000000000 overflowing int, both
        // come out as 0, the same as a real zero.
        return Convert.ToInt32(value);
      }
      catch
      {
        return 0;
      }
    }

    public static int ConvertToIntSafely(uint value)
    {
      try
      {
        return Convert.ToInt32(value);
      }
      catch
      {
        return 0;
      }
    }

    public static uint ConvertToUIntSafely(int value)
    {
      try
      {
        // Negative inputs overflow uint and therefore give 0. For example, -5 gives 0.
        return Convert.ToUInt32(value);
      }
      catch
      {
        return 0;
      }
    }

    public static uint ConvertToUIntSafely(object value)
    {
      try
      {
        return Convert.ToUInt32(value);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Chooses a decoding from a leading byte-order mark and strips that mark from the text. With
    /// no recognised mark, the whole array is decoded as UTF-8.
    /// </summary>
    public static string ContentToText(byte[] b)
    {
      if (b == null)
      {
        return null;
      }

      if (b.Length == 0)
      {
        return string.Empty;
      }

      if ((b.Length >= 4) && (b[0] == 0x00) && (b[1] == 0x00) && (b[2] == 0xfe) && (b[3] == 0xff))
      {
        // UTF-32BE (UCS-4 Big Endian)
        return Encoding.GetEncoding("utf-32BE").GetString(b, 4, b.Length - 4);
      }

      // This four-byte check must come before the two-byte check below. Both start with 0xff 0xfe,
      // so testing the shorter mark first would decode this content with the wrong width.
      if ((b.Length >= 4) && (b[0] == 0xff) && (b[1] == 0xfe) && (b[2] == 0x00) && (b[3] == 0x00))
      {
        // UTF-32LE (UCS-4 Little Endian)
        return Encoding.UTF32.GetString(b, 4, b.Length - 4);
      }

      if ((b.Length >= 2) && (b[0] == 0xfe) && (b[1] == 0xff))
      {
        // UTF-16BE (UTF-16 Big Endian)
        return Encoding.BigEndianUnicode.GetString(b, 2, b.Length - 2);
      }

      if ((b.Length >= 2) && (b[0] == 0xff) && (b[1] == 0xfe))
      {
        // UTF-16LE (UTF-16 Little Endian)
        return Encoding.Unicode.GetString(b, 2, b.Length - 2);
      }

      if ((b.Length >= 3) && (b[0] == 0xef) && (b[1] == 0xbb) && (b[2] == 0xbf))
      {
        // UTF-8
        return Encoding.UTF8.GetString(b, 3, b.Length - 3);
      }

      if ((b.Length >= 3) && (b[0] == 0x2b) && (b[1] == 0x2f) && (b[2] == 0x76))
      {
        // UTF-7
        return Encoding.UTF7.GetString(b, 3, b.Length - 3);
      }

      return Encoding.UTF8.GetString(b);
    }

    public static int? ParseIntSafely(string value)
    {
      int result;
      // int.TryParse uses the current culture and gives null for null, empty or non-numeric text.
      return int.TryParse(value, out result) ? new int?(result) : default(int?);
    }

    public static string GetResourceLabelWithOutPrefix(string value, string separator = "_")
    {
      if (string.IsNullOrEmpty(value))
      {
        return string.Empty;
      }

      var index = value.IndexOf(separator);
      // Only the first separator counts: "a_b_c" gives "b_c". A value with no separator is
      // returned unchanged.
      return index != -1 ? value.Substring(index + separator.Length) : value;
    }

    public static string GetResourceLabelWithOutPostfix(string value, string separator = "_")
    {
      if (string.IsNullOrEmpty(value))
      {
        return string.Empty;
      }

      var index = value.LastIndexOf(separator);
      // Only the last separator counts: "a_b_c" gives "a_b".
      return index != -1 ? value.Substring(0, index) : value;
    }

    /// <summary>
    /// Prefers an IId's Id, then a resource's Label, then an entity's Id, then ToString. Null gives
    /// an empty string, which the assertion messages rely on when no context is passed.
    /// </summary>
    public static string GetObjectLabel(this object value)
    {
      var id = value as IId;
      if (id != null)
      {
        return id.Id;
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

      return value != null ? value.ToString() : string.Empty;
    }
    
    public static IPromise CreateNonValuePromise<T>(IPromise<T> promise)
    {
      // The resolved value is discarded and a non-generic promise resolves after the source
      // promise resolves. A rejection passes through because Then has no rejection handler.
      return promise.Then(r => Promise.Resolved());
    }

    public static IPromise CreateNonValueRejectedPromise(Exception e)
    {
      return Promise.Rejected(e);
    }

    public static IPromise CreateRejectedPromise(Exception e)
    {
      // Returns the same kind of already-rejected non-generic promise as
      // CreateNonValueRejectedPromise, built by rejecting a new Promise directly.
      var promise = new Promise();
      promise.Reject(e);
      return promise;
    }
  }
}
