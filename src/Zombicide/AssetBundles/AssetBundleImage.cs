/*
 * Shows a sprite loaded by path on the sibling UI Image. The inherited loader does the waiting and
 * loading; this class only names Sprite as the type and assigns the result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Selrolor.Zombicide.Loading;

namespace Selrolor.Zombicide.AssetBundles
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(Image))]
	public sealed class AssetBundleImage : AssetBundleAssetLoaderFromUri
	{
		[SerializeField, HideInInspector]
		private Image image;

        protected override Type GetAssetType()
        {
            return typeof(Sprite);
        }

        protected override void OnAfterAssetLoaded()
        {
			// The serialized reference may be unset, so the Image is looked up on first use;
			// RequireComponent normally guarantees one exists.
			if (null == image)
			{
				image = GetComponent<Image>();
			}

			if (null == image)
			{
				return;
			}

			// The as cast leaves the Image's sprite null if the loaded asset is not a Sprite.
			image.sprite = Asset as Sprite;
		}
	}
}
