// Stand-in for UnityEngine (Unity engine): asset bundles. The engine cannot read Unity's bundle files,
// so loading a bundle fails as Unity's does for a missing or unreadable file (null, with an error logged).
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private AssetBundle() { }

        public static AssetBundle LoadFromFile(string path)
        {
            Debug.LogError(File.Exists(path)
                ? $"Unable to read the asset bundle {path}: bundle files are not supported by this engine"
                : $"Unable to open archive file: {path}");
            return null;
        }

        public Object LoadAsset(string name, Type type) { return null; }

        public T LoadAsset<T>(string name) where T : Object { return null; }

        public AssetBundleRequest LoadAllAssetsAsync() { return new AssetBundleRequest(); }

        public void Unload(bool unloadAllLoadedObjects) { Destroy(this); }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest() { }

        public Object[] allAssets { get { return new Object[0]; } }
    }
}
