// Stand-in for UnityEngine (Unity engine): Resources. TextAssets come from the files under the resources root (a file changed
// on disk is read again, as the editor reimports it); other assets are those the player registered (Runtime.RegisterResource);
// missing art is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return ResourceStore.Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance) { return ResourceStore.Load(path, systemTypeInstance); }

        public static T Load<T>(string path) where T : Object { return (T)ResourceStore.Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object { return ResourceStore.LoadAll(path, typeof(T)).ConvertAll(o => (T)o).ToArray(); }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        // completes at once
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest { loaded = ResourceStore.Load(path, type) };
            request.Complete();
            return request;
        }

        /// <summary>
        /// Does nothing here; Unity frees the asset so that a later Load reads it again.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is freed and the operation is already done when returned, unlike Unity's.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        // inactive ones and assets too
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in Engine.FindObjects(typeof(T), true, true)) list.Add((T)o);
            return list.ToArray();
        }
    }
}

namespace UnityEngine.StandIn
{
    internal static class ResourceStore
    {
        static string root = "";
        static readonly List<(string path, Object asset)> registered = new List<(string, Object)>();
        static Dictionary<string, string> files;                 // "db/db_buildings" -> full path
        static readonly Dictionary<string, (DateTime written, TextAsset asset)> textAssets = new Dictionary<string, (DateTime, TextAsset)>();
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        static readonly Type[] placeholderTypes =
            { typeof(Sprite), typeof(Texture2D), typeof(Texture), typeof(AudioClip), typeof(Material), typeof(Shader) };

        internal static void Reset(string resourcesRoot)
        {
            foreach (var r in registered) r.asset.destroyed = true;
            registered.Clear();
            root = resourcesRoot ?? "";
            files = null;
            textAssets.Clear();
            placeholders.Clear();
        }

        internal static void Register(string path, Object asset) { registered.Add((Normalize(path), asset)); }

        internal static IEnumerable<Object> RegisteredAssets()
        {
            foreach (var r in registered) yield return r.asset;
        }

        static string Normalize(string path) { return (path ?? "").Replace('\\', '/').Trim().Trim('/').ToLowerInvariant(); }

        static Dictionary<string, string> Files
        {
            get
            {
                if (files != null) return files;
                files = new Dictionary<string, string>();
                if (root.Length == 0 || !Directory.Exists(root)) return files;
                var all = new List<string>(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
                all.Sort(StringComparer.Ordinal);
                foreach (var full in all)
                {
                    if (full.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                    var rel = Path.GetRelativePath(root, full).Replace('\\', '/');
                    var dot = rel.LastIndexOf('.');
                    if (dot > rel.LastIndexOf('/') + 1) rel = rel.Substring(0, dot);
                    var key = rel.ToLowerInvariant();
                    // Files that differ only in extension share a key and the one first in ordinal
                    // order wins, so a TextAsset load of x finds x.png before x.txt; Unity picks
                    // the file by the asked type.
                    if (!files.ContainsKey(key)) files[key] = full;
                }
                return files;
            }
        }

        // the asset itself, or for a component type the component on a registered GameObject
        static Object Match(Object asset, Type type)
        {
            if (!asset) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && (typeof(Component).IsAssignableFrom(type) || type.IsInterface)) return go.GetComponent(type);
            return null;
        }

        static TextAsset TextAssetAt(string key)
        {
            if (!Files.TryGetValue(key, out var full)) return null;
            var written = File.GetLastWriteTimeUtc(full);
            if (textAssets.TryGetValue(key, out var loaded) && loaded.written == written) return loaded.asset;
            var ta = new TextAsset(Path.GetFileNameWithoutExtension(full), File.ReadAllBytes(full));
            textAssets[key] = (written, ta);
            return ta;
        }

        internal static Object Load(string path, Type type)
        {
            if (type == null) type = typeof(Object);
            var key = Normalize(path);
            foreach (var r in registered)
                if (r.path == key)
                {
                    var m = Match(r.asset, type);
                    if (m != null) return m;
                }
            // For Object or another base of TextAsset, any file under the root comes back as a
            // TextAsset of its bytes, images and sounds included; Unity gives those as their own
            // asset types.
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var ta = TextAssetAt(key);
                if (ta != null) return ta;
            }
            if (Array.IndexOf(placeholderTypes, type) >= 0)
            {
                if (placeholders.TryGetValue((key, type), out var ph)) return ph;
                ph = (Object)SerializedFields.NewInstance(type);
                var slash = key.LastIndexOf('/');
                var original = (path ?? "").Replace('\\', '/').Trim().Trim('/');
                ph.name = slash >= 0 ? original.Substring(slash + 1) : original;
                placeholders[(key, type)] = ph;
                return ph;
            }
            return null;
        }

        // recursively under a folder; registered ones first
        internal static List<Object> LoadAll(string path, Type type)
        {
            var key = Normalize(path);
            var prefix = key.Length == 0 ? "" : key + "/";
            var result = new List<Object>();
            foreach (var r in registered)
                if (r.path == key || r.path.StartsWith(prefix, StringComparison.Ordinal))
                {
                    var m = Match(r.asset, type);
                    if (m != null && !result.Contains(m)) result.Add(m);
                }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var keys = new List<string>(Files.Keys);
                keys.Sort(StringComparer.Ordinal);
                foreach (var k in keys)
                    if (k == key || k.StartsWith(prefix, StringComparison.Ordinal)) result.Add(TextAssetAt(k));
            }
            return result;
        }
    }
}
