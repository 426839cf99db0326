// Stand-in for UnityEngine (Unity engine): GameObject, a node of the scene tree holding components.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // null for assets (prefabs)
        internal SceneData sceneData;
        bool activeValue = true;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
            : this(name, SceneRegistry.SceneForNewObject(), components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            if (components == null) return;
            foreach (var t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        internal GameObject(string name, SceneData scene, bool rectTransform)
        {
            this.name = name ?? "";
            sceneData = scene;
            var tr = rectTransform ? new RectTransform() : new Transform();
            tr.go = this;
            components.Add(tr);
            transform = tr;
            if (scene != null) scene.Roots.Add(this);
            else Engine.AssetRoots.Add(this);
        }

        public Transform transform { get; internal set; }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is stored as the layer here; Unity accepts only 0 to 31 and logs an error
        /// otherwise.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return objectTag; }
            // Any tag string is accepted in this stub; Unity throws a UnityException when the tag
            // is not defined in the tag manager.
            set { objectTag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag) { return objectTag == tag; }

        public Scene scene { get { return sceneData != null ? new Scene(sceneData.Handle) : default(Scene); } }

        // message methods run only for live objects
        internal bool IsLive { get { return !destroyed && sceneData != null; } }

        public bool activeSelf { get { return activeValue; } }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parentTransform)
                    if (!t.go.activeValue) return false;
                return true;
            }
        }

        internal void SetActiveSilently(bool value) { activeValue = value; }

        public void SetActive(bool value)
        {
            if (activeValue == value || destroyed) return;
            activeValue = value;
            Engine.RefreshActivation(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (Matches(type, c)) return c;
            return null;
        }

        // Unity applies no variance: the class must implement the generic interface as it is
        static bool Matches(Type type, Component c)
        {
            return type.IsInterface && type.IsGenericType ? Array.IndexOf(c.GetType().GetInterfaces(), type) >= 0 : type.IsInstanceOfType(c);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in components)
                if (Matches(typeof(T), c)) results.Add((T)(object)c);
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            var own = GetComponent(type);
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.go.GetComponentInChildren(type, includeInactive);
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(includeInactive, results);
        }

        void CollectInChildren<T>(bool includeInactive, List<T> results)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components)
                if (Matches(typeof(T), c)) results.Add((T)(object)c);
            foreach (var child in transform.children) child.go.CollectInChildren(includeInactive, results);
        }

        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

        public T GetComponentInParent<T>(bool includeInactive) { return (T)(object)GetComponentInParent(typeof(T), includeInactive); }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (var t = transform; t != null; t = t.parentTransform)
            {
                if (!includeInactive && !t.go.activeInHierarchy) continue;
                var c = t.go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag with no match gives null here, whatever the tag; Unity throws a UnityException
        /// when the tag is not defined in the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.LiveGameObjects())
                if (go.activeInHierarchy && go.CompareTag(tag)) return go;
            return null;
        }
    }
}
