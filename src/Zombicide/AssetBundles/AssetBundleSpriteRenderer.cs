/*
 * Shows a sprite loaded by path on the sibling SpriteRenderer. The inherited loader does the
 * waiting and loading; this class names Sprite as the type and puts the result on the renderer
 * once it is loaded.
 */
using System;
using UnityEngine;
using Zenject;
using Selrolor.Zombicide.Loading;

namespace Selrolor.Zombicide.AssetBundles
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(SpriteRenderer))]
    public sealed class AssetBundleSpriteRenderer : AssetBundleAssetLoaderFromUri
	{
		[SerializeField, HideInInspector]
		private SpriteRenderer spriteRenderer;

        protected override Type GetAssetType()
        {
            return typeof(Sprite);
        }

        protected override void OnAfterAssetLoaded()
        {
			// Falls back to GetComponent when the hidden serialized field was never filled;
			// RequireComponent normally guarantees the renderer is present.
			if (null == spriteRenderer)
			{
				spriteRenderer = GetComponent<SpriteRenderer>();
			}

			if(null == spriteRenderer)
			{
				return;
			}

			// An asset that is not a Sprite clears the renderer's sprite through the as cast.
			spriteRenderer.sprite = Asset as Sprite;
		}
	}
}
