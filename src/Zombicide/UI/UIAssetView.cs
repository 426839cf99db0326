/*
 * Base for views that load an asset of type Q from a bundle path the subclass supplies; LoadImage
 * skips the loader and returns null for a null or empty path.
 */
using Selrolor.Zombicide.AssetBundles;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIAssetView<T, Q> : UIView<T> where Q : Object
    {
        protected UIAssetView()
        {
        }

        protected virtual Q LoadImage()
        {
            string path = GetImagePath();

            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            return AssetBundleHelpers.LoadAsset<Q>(path);
        }

        protected abstract string GetImagePath();
    }
}
