/*
 * Groups Unity objects under a common path prefix so they can be registered as a batch, producing
 * one AssetEntry per object with a path built from the pack path and the object name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.AssetBundles
{
	public class AssetPack : ScriptableObject
	{
		/// <summary>
		/// Example: pack path "icons" and asset named "skull" give the entry path "icons/skull".
		/// </summary>
		private const string ASSET_PATH_FORMAT = "{0}/{1}";

		[SerializeField]
		private string path;

		[SerializeField]
		private UnityEngine.Object[] assets;

		public string Path => path;

		public IEnumerable<AssetEntry> GetAssets()
		{
			// With no pack path each entry's path is just the object name; Select is lazy, so the
			// entries are built only when the result is enumerated.
			return string.IsNullOrEmpty(path) ? assets.Select(asset => new AssetEntry { Asset = asset, Path = asset.name }) : assets.Select(asset => new AssetEntry { Asset = asset, Path = string.Format(ASSET_PATH_FORMAT, path, asset.name) });
		}
	}
}
