// Stand-in for UnityEngine (Unity engine): what Unity's serializer does for the stand-in: serialized-field defaults on new
// components, and Instantiate's deep copy of a GameObject tree with references inside the tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine.StandIn
{
    internal static class SerializedFields
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        // public or [SerializeField]; not static, readonly, [NonSerialized] or delegates
        internal static FieldInfo[] Of(Type type)
        {
            if (cache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            fields = list.ToArray();
            cache[type] = fields;
            return fields;
        }

        // kept by value: UnityEvents and the project's own [Serializable] classes
        internal static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return false;
            var ns = t.Namespace ?? "";
            return !(ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal));
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        internal static object NewInstance(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        // null fields of a serializable class type get an instance; null arrays and lists become empty
        internal static void ApplyDefaults(object obj) { ApplyDefaults(obj, 0); }

        static void ApplyDefaults(object obj, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (var f in Of(obj.GetType()))
            {
                var ft = f.FieldType;
                var value = f.GetValue(obj);
                if (value == null)
                {
                    if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (IsList(ft)) f.SetValue(obj, Activator.CreateInstance(ft));
                    else if (IsSerializableClass(ft) && depth < MaxDepth)
                    {
                        var inst = NewInstance(ft);
                        f.SetValue(obj, inst);
                        ApplyDefaults(inst, depth + 1);
                    }
                }
                else if (IsSerializableClass(value.GetType())) ApplyDefaults(value, depth + 1);
                else if (value is IList items && (ft.IsArray || IsList(ft)))
                {
                    var elementType = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                    if (!IsSerializableClass(elementType) || depth >= MaxDepth) continue;
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i] == null) items[i] = NewInstance(elementType);
                        ApplyDefaults(items[i], depth + 1);
                    }
                }
            }
        }

        // references are remapped through map
        internal static void Copy(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Of(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = v.GetType();
            if (t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.IsDefined(typeof(SerializableAttribute), false) && depth <= MaxDepth)
            {
                // a serialized struct (e.g. a goal's objective entry): its references are remapped too, as Unity does
                var copy = Activator.CreateInstance(t);
                Copy(v, copy, map, depth + 1);
                return copy;
            }
            if (t.IsValueType || v is string || depth > MaxDepth) return v;
            if (v is Array arr && t.GetArrayRank() == 1)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (IsSerializableClass(t))
            {
                var copy = NewInstance(t);
                Copy(v, copy, map, depth + 1);
                return copy;
            }
            // A field of any other class, such as a Dictionary or an interface, is shared with the
            // original by reference; Unity does not serialize such fields, so its copy keeps what
            // its own constructor set.
            return v;
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject || !(original is GameObject || original is Component)) return CloneAsset(original);

            var srcRoot = original is GameObject g ? g : ((Component)original).go;
            var scene = parent != null ? parent.go.sceneData : SceneRegistry.SceneForNewObject();
            var map = new Dictionary<Object, Object>();
            Engine.BeginDeferAwake();
            try
            {
                var copyRoot = CloneTree(srcRoot, scene, map);
                copyRoot.name = srcRoot.name + "(Clone)";
                var src = srcRoot.transform;
                var dst = copyRoot.transform;
                foreach (var pair in map)
                    if (pair.Key is Component c) SerializedFields.Copy(c, pair.Value, map, 0);
                foreach (var pair in map)
                    if (pair.Value is Component c && !(c is Transform)) SerializedFields.ApplyDefaults(c);
                if (parent != null)
                {
                    Engine.Reparent(dst, parent);
                    if (worldSpace)
                    {
                        dst.rotation = src.rotation;
                        dst.position = src.position;
                    }
                }
                if (position.HasValue) dst.position = position.Value;
                if (rotation.HasValue) dst.rotation = rotation.Value;
                Engine.RefreshActivation(copyRoot);
                return map[original];
            }
            finally { Engine.EndDeferAwake(); }
        }

        // new instances (field initializers run); the fields are copied afterwards
        static GameObject CloneTree(GameObject src, SceneData scene, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name, scene, src.transform is RectTransform);
            copy.SetActiveSilently(src.activeSelf);
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.hideFlags = src.hideFlags;
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                copy.components.Add(cc);
                if (cc is MonoBehaviour mb) Engine.Register(mb);
                map[c] = cc;
            }
            foreach (var child in src.transform.children)
            {
                var childCopy = CloneTree(child.go, scene, map);
                Engine.Reparent(childCopy.transform, copy.transform);
            }
            return copy;
        }

        static Object CloneAsset(Object original)
        {
            var t = original.GetType();
            var copy = (Object)SerializedFields.NewInstance(t);
            SerializedFields.Copy(original, copy, new Dictionary<Object, Object> { { original, copy } }, 0);
            copy.name = original.name + "(Clone)";
            if (copy is ScriptableObject so) ScriptableObject.Track(so);
            return copy;
        }
    }
}
