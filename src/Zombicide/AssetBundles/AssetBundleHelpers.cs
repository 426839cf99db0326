/*
 * Resolves an asset path to a Unity object by trying, in order, the AssetCache bound in the
 * Zenject container, then Resources or a loaded asset bundle chosen by the path's URI scheme. A
 * path with no colon is treated as a plain Resources path; "res" and "bundle" schemes pick
 * Resources and bundles, and other schemes fail with a warning. Component, ScriptableObject and
 * interface types are loaded as a plain Object and then narrowed, so a prefab GameObject can give
 * back one of its components. Every failure logs a warning and returns null instead of throwing.
 */
using System;
using UnityEngine;
using Zenject;
using FenvaLin;
using FenvaLin.ResourcesManagement;

namespace Selrolor.Zombicide.AssetBundles
{
    public static class AssetBundleHelpers
    {
		public const string SCHEME_FOR_BUNDLES = "bundle";

        public const string SCHEME_FOR_RESOURCES = "res";

		/// <summary>
		/// Turns a URI path such as "/icons/skull" into the asset name "icons/skull"; null or empty
		/// gives null.
		/// </summary>
		private static string ExludeRootPathDelimiterFromPath(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			return path.StartsWith("/") ? path.Substring(1) : path;
		}

        private static string ExludeShemeFromPath(Uri uri)
        {
			return !string.IsNullOrEmpty(uri.Scheme) ? uri.OriginalString.Substring(uri.Scheme.Length + 3) : uri.OriginalString;
        }

        /// <summary>
        /// Types that can sit on a GameObject or be requested by interface need the
        /// load-as-Object-then-narrow path, because loading them directly by type would not find a
        /// component inside a prefab.
        /// </summary>
        private static bool IsAssetComponent(Type type)
		{
			return type.IsSubclassOf(typeof(Component)) || type.IsSubclassOf(typeof(ScriptableObject)) || type.IsInterface;
		}

		/// <summary>
		/// Resolves the cache from the global container on every call; Resolve throws if no
		/// AssetCache is bound.
		/// </summary>
		private static bool IsAssetInCache(string path)
		{
			DiContainer container = ZenjectLocator.Container;
			AssetCache assetCache = container.Resolve<AssetCache>();
			return assetCache.ContainsPath(path);
		}

        /// <summary>
        /// Loads from a bundle that the AssetBundleManager singleton already has loaded; no bundle
        /// is downloaded or loaded here.
        /// </summary>
        private static UnityEngine.Object LoadAssetFromBunde(Uri uri, Type type)
        {
			var  assetBundleManager = Singleton<AssetBundleManager>.Instance as AssetBundleManager;

			if (null == assetBundleManager) {
				Debug.LogWarning($"[AssetBundles] Failed to load asset of type {type.Name} by the specified path '{uri.OriginalString}'. Asset bundles service is not defined");
				return null;
			}

			string assetBundleName = uri.Authority;
			string assetName = ExludeRootPathDelimiterFromPath(uri.PathAndQuery);

			// The bundle name is passed through variant remapping before lookup, so the name
			// written in the path may differ from the loaded bundle's name.
			assetBundleName = assetBundleManager.RemapVariantName(assetBundleName);

			string errorMessage = null;
			// A null bundle with no error message means the bundle is simply not loaded yet, which
			// gets its own warning text.
			LoadedAssetBundle assetBundle = assetBundleManager.GetLoadedAssetBundle( assetBundleName, out errorMessage);
			if (assetBundle == null) {
				if (string.IsNullOrEmpty(errorMessage)) {
					Debug.LogWarning($"[AssetBundles] Failed to load asset of type {type.Name} by the specified path '{uri.OriginalString}'. Asset bundle is not loaded");
				} else {
					Debug.LogWarning($"[AssetBundles] Failed to load asset of type {type.Name} by the specified path '{uri.OriginalString}'. {errorMessage}");
				}
				return null;
			}

			UnityEngine.Object asset = null;

			// Component-like types are fetched as Object and narrowed; other types ask the bundle
			// for that type directly.
			if(IsAssetComponent(type)) {
				asset = LoadAssetFromObject(assetBundle.AssetBundle.LoadAsset(assetName, typeof(UnityEngine.Object)), type);
			}
			else {
				asset = assetBundle.AssetBundle.LoadAsset(assetName, type);
			}

			if (null == asset)
			{
				Debug.LogWarning($"[AssetBundles] Failed to load asset of type {type.Name} by the specified path '{uri.OriginalString}'. Asset is not found");
				return null;
			}

			return asset;
        }

        /// <summary>
        /// Mirrors the Resources and bundle loaders but reads from the AssetCache, where GetAsset
        /// returns null on a type mismatch as well as on a missing path.
        /// </summary>
        private static UnityEngine.Object LoadAssetFromCache(string path, Type type)
        {
			DiContainer container = ZenjectLocator.Container;
			AssetCache assetCache = container.Resolve<AssetCache>();

			UnityEngine.Object asset = IsAssetComponent(type) ? LoadAssetFromObject(assetCache.GetAsset(path, typeof(UnityEngine.Object)), type) : assetCache.GetAsset(path, type);
			if (null == asset)
			{
				Debug.LogWarning($"[AssetBundles] Failed to load asset of type {type.Name} by the specified path '{path}'. Asset is not found");
				return null;
			}

			return asset;
        }

        /// <summary>
        /// Narrows a loaded object to the requested type: a GameObject yields its first component
        /// of that type (or null), anything else is returned only if it already is of that type.
        /// </summary>
        private static UnityEngine.Object LoadAssetFromObject(UnityEngine.Object obj, Type type)
        {
            GameObject gameObject = obj as GameObject;

            if (null != gameObject)
            {
                return gameObject.GetComponent(type);
            }

            return type.IsInstanceOfType(obj) ? obj : null;
        }

        private static UnityEngine.Object LoadAssetFromResources(string path, Type type)
        {
			UnityEngine.Object asset = IsAssetComponent(type) ? LoadAssetFromObject(UnityEngine.Resources.Load(path, typeof(UnityEngine.Object)), type) : UnityEngine.Resources.Load(path, type);

			if (null == asset)
			{
				Debug.LogWarning($"[AssetBundles] Failed to load asset of type {type.Name} by the specified path '{path}'. Asset is not found");
				return null;
			}

			return asset;
        }

        /// <summary>
        /// Typed wrapper; the as cast gives null rather than throwing when the loaded object is of
        /// another type.
        /// </summary>
        public static TAsset LoadAsset<TAsset>(string path) where TAsset : UnityEngine.Object
        {
            return LoadAsset(path, typeof(TAsset)) as TAsset;
        }

		public static UnityEngine.Object LoadAsset(string path, Type type)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			// A null type widens the request to any UnityEngine.Object.
			if (null == type)
			{
				type = typeof(UnityEngine.Object);
			}

			Uri uri = null;

			try
			{
				// Only paths with a colon are parsed, so plain relative paths skip URI parsing; a
				// malformed URI throws UriFormatException, caught below and reported as a failed
				// load.
				uri = path.Contains(":") ? new Uri(path, UriKind.Absolute) : null;
			}
			catch (Exception ex)
			{
				Debug.LogWarning($"[AssetBundles] Failed to load asset of type {type.Name} by the specified path '{path}'. {ex}");
				return null;
			}

			// The cache is tried first with the scheme stripped, so assets cached under a plain
			// key are found through any scheme prefix.
			if (null != uri)
			{
				string pathWithoutSheme = ExludeShemeFromPath(uri);
				if (IsAssetInCache(pathWithoutSheme))
				{
					return LoadAssetFromCache(pathWithoutSheme, type);
				}
			}

			// Then with the full path as written, which covers keys cached with their scheme and
			// plain paths with no URI.
			if (IsAssetInCache(path))
			{
				return LoadAssetFromCache(path, type);
			}

			// Plain paths and the "res" scheme go to Resources; with "res", the scheme and "://"
			// are removed first.
			if (null == uri || string.Equals(uri.Scheme, SCHEME_FOR_RESOURCES))
			{
				return LoadAssetFromResources(null != uri ? ExludeShemeFromPath(uri) : path, type);
			}

			// The scheme is compared case-sensitively with the constant.
			if(string.Equals(uri.Scheme, SCHEME_FOR_BUNDLES)) {
				return LoadAssetFromBunde(uri, type);
			}

			Debug.LogWarning($"[AssetBundles] Failed to load asset of type {type.Name} by the specified path '{path}'. Requested unsupported loading scheme");
			return null;
		}
	}
}
