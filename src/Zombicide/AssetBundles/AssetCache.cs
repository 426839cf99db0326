/*
 * Keeps loaded Unity objects in memory under string paths, one object per path, so
 * AssetBundleHelpers can serve them before trying Resources or bundles. Entries come in singly or
 * as AssetEntry batches and leave by exact path, by object or by path prefix. Null or empty paths
 * and null objects are ignored instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.AssetBundles
{
    public class AssetCache
    {
        /// <summary>
        /// Paths are compared with the dictionary's default ordinal, case-sensitive string
        /// equality.
        /// </summary>
        private readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();

		public bool ContainsPath(string path)
		{
			if(string.IsNullOrEmpty(path))
			{
				return false;
			}

			return assets.ContainsKey(path);
		}

		public bool ContainsAsset(UnityEngine.Object asset)
		{
			return assets.ContainsValue(asset);
		}

		/// <summary>
		/// Returns null when the path is missing or when the stored object is not of the requested
		/// type, so a caller cannot tell those cases apart.
		/// </summary>
		public UnityEngine.Object GetAsset(string path, Type type)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			if(null == type)
			{
				return null;
			}

			UnityEngine.Object asset;
			if(!assets.TryGetValue(path, out asset))
			{
				return null;
			}

			if(!type.IsInstanceOfType(asset))
			{
				return null;
			}

			return asset;
		}

        /// <summary>
        /// Adding to an existing path replaces the old object without warning.
        /// </summary>
        public void AddAsset(string path, UnityEngine.Object asset)
        {
			if(string.IsNullOrEmpty(path))
            {
				return;
            }

			if(null == asset)
			{
				return;
			}

			assets[path] = asset;
        }

		/// <summary>
		/// Entries with an empty path or null asset are skipped one by one; the rest of the batch
		/// is still added.
		/// </summary>
		public void AddAsset(IEnumerable<AssetEntry> assets)
		{
			if(null == assets)
			{
				return;
			}

			foreach(AssetEntry assetEntry in assets)
			{
				AddAsset(assetEntry.Path, assetEntry.Asset);
			}
		}


		public void RemoveAsset(string path)
        {
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			if (!assets.ContainsKey(path))
			{
				return;
			}		
			
			assets.Remove(path);
		}

		public void RemoveAsset(IEnumerable<string> paths)
		{
			if (null == paths)
			{
				return;
			}

			foreach (string path in paths)
			{
				RemoveAsset(path);
			}
		}

		/// <summary>
		/// Removes at most one entry: the first path found whose value is this object, even if the
		/// same object is stored under several paths.
		/// </summary>
		public void RemoveAsset(UnityEngine.Object asset)
        {
			if (null == asset)
			{
				return;
			}

			foreach(KeyValuePair<string, UnityEngine.Object>cached_asset in assets)
            {
				if(cached_asset.Value == asset)
                {
					// Returning right after Remove stops the loop before the changed dictionary is
					// enumerated again, which would throw.
					assets.Remove(cached_asset.Key);
					return;
                }
            }
        }

		public void RemoveAsset(IEnumerable<UnityEngine.Object> assets)
		{
			if (null == assets)
			{
				return;
			}

			foreach (UnityEngine.Object asset in assets)
			{
				RemoveAsset(asset);
			}
		}

		/// <summary>
		/// Removes by each entry's path, not by its asset, so an entry whose path now holds a
		/// different object still removes that object.
		/// </summary>
		public void RemoveAsset(IEnumerable<AssetEntry> assets)
        {
			if(null == assets)
			{
				return;
			}

			foreach(AssetEntry entry in assets)
			{
				RemoveAsset(entry.Path);
			}
        }

		/// <summary>
		/// Removes every key that starts with the given prefix. Example: "ui/" removes "ui/a" and
		/// "ui/b/c"; "ui" also removes "uiExtra/x", because no separator is checked.
		/// </summary>
		public void RemovePath(string path)
        {
			if(string.IsNullOrEmpty(path))
			{
				return;
			}

			// Keys are copied to an array first, because removing from the dictionary while
			// enumerating its Keys would throw.
			string[] key_to_remove = assets.Keys.Where(key => key.StartsWith(path, StringComparison.Ordinal)).ToArray();

			if(key_to_remove.Length == 0)
			{
				return;
			}

			foreach(string key in key_to_remove)
			{
				assets.Remove(key);
			}
        }

		public void RemovePath(IEnumerable<string> paths)
		{
			if (null == paths)
			{
				return;
			}

			foreach(string path in paths)
			{
				RemovePath(path);
			}
		}
	}
}
