/*
 * Adapts a backend weapon's static info for the board by passing its id, name, class, group,
 * rarity and properties straight through. It also loads top-view and side-view sprites from asset
 * bundles. Image paths come from the properties and are loaded once, in the constructor. An empty
 * or missing path leaves the sprite null.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using FenvaLin;
using FenvaLin.ResourcesManagement;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardWeaponStaticInfo : IWeaponStaticInfo
	{
		// table for weapons.static_info.properties
		const string PROPPERTY_KEY_FOR_TOPVIEW_IMAGE = "top_view_image";
		const string PROPPERTY_KEY_FOR_SIDEVIEW_IMAGE = "side_view_image";

		private IWeaponStaticInfo _backendStaticInfo;

		public BoardWeaponStaticInfo(IWeapon backendWeapon)
		{
			// Set first because the Properties getter used on the next lines reads through this
			// field.
			_backendStaticInfo = backendWeapon.StaticInfo;

			// A missing key becomes an empty string, which skips loading and leaves the sprite
			// null.
			var topViewPath = BackendHelpers.GetStringSafely(Properties, PROPPERTY_KEY_FOR_TOPVIEW_IMAGE) ?? string.Empty;
			TopViewImage = topViewPath != string.Empty ? LoadSprite(topViewPath) : null;

			var sideViewPath = BackendHelpers.GetStringSafely(Properties, PROPPERTY_KEY_FOR_SIDEVIEW_IMAGE) ?? string.Empty;
			SideViewImage = sideViewPath != string.Empty ? LoadSprite(sideViewPath) : null;
		}

		public Sprite TopViewImage { get; private set; }
		public Sprite SideViewImage { get; private set; }

		public IClass Class
		{
			get
			{
				return _backendStaticInfo.Class;
			}
		}

		public string Id
		{
			get
			{
				return _backendStaticInfo.Id;
			}
		}

		public string Name
		{
			get
			{
				return _backendStaticInfo.Name;
			}
		}

		public string GroupId
		{
			get
			{
				return _backendStaticInfo.GroupId;
			}
		}

		public IRarity Rarity
		{
			get
			{
				return _backendStaticInfo.Rarity;
			}
		}

		public IDictionary<string, object> Properties
		{
			get
			{
				return _backendStaticInfo.Properties;
			}
		}

		private Sprite LoadSprite(string path)
		{
			Sprite sprite = null;

			// A path without a colon is rejected. A path with a colon must be a valid absolute
			// URI, or the Uri constructor throws UriFormatException.
			var uri = path.Contains(":") ? new Uri(path, UriKind.Absolute) : null;
			if (uri == null)
			{
				Debug.LogWarning($"[BoardWeapon] Failed to load sprite by the specified path '{path}'. Path is incorect");
				return null;
			}

			var assetBundleManager = AssetBundleManager.Instance;
			// With no AssetBundleManager instance, the method returns null without logging a
			// warning.
			if (assetBundleManager != null)
			{
				var assetBundleName = AssetBundleManager.Instance.RemapVariantName(uri.Authority);
				var assetName = uri.PathAndQuery.StartsWith("/") ? uri.PathAndQuery.Substring(1) : uri.PathAndQuery;

				string error;
				// Looks up only bundles that are already loaded and starts no load. An empty error
				// separates "not loaded yet" from a reported failure in the warnings below.
				LoadedAssetBundle bundle = AssetBundleManager.Instance.GetLoadedAssetBundle(assetBundleName, out error);
				if (bundle != null)
				{
					sprite = bundle.AssetBundle.LoadAsset<Sprite>(assetName);
					if (sprite == null)
					{
						Debug.LogWarning($"[BoardWeapon] Failed to load sprite by the specified path '{path}'. Asset is not found");
					}
				}
				else if (string.IsNullOrEmpty(error))
				{
					Debug.LogWarning($"[BoardWeapon] Failed to load sprite by the specified path '{path}'. Asset bundle is not loaded");
				}
				else
				{
					Debug.LogWarning($"[BoardWeapon] Failed to load sprite by the specified path '{path}'. {error}");
				}
			}
			return sprite;
		}
	}
}
