/*
 * Collects the windows that one hierarchy branch contributes to the window manager. Initialize
 * must run first. It lists window components already under this object, instantiates the entries
 * marked for preloading, and files every other entry by window id for lazy creation. The manager
 * registers LoadedWindows when it starts, and later calls LoadWindow for ids found in
 * ToLoadWindows. OnValidate warns in the editor about duplicate window ids.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIWindowsGroup : MonoBehaviour
    {
        /// <summary>
        /// Windows that exist as instances under this object, whether they were children already or
        /// were preloaded from prefabs.
        /// </summary>
        public List<UIWindowComponent> LoadedWindows {get;private set;}
        
        /// <summary>
        /// Prefab entries keyed by window id and waiting to be instantiated on request; filled by
        /// Initialize.
        /// </summary>
        public Dictionary<UIWindowID, WindowsReference> ToLoadWindows;

        [SerializeField]
        private WindowsReference[] _windows;

        public void Initialize()
        {
            ToLoadWindows = new Dictionary<UIWindowID, WindowsReference>();
            LoadedWindows = new List<UIWindowComponent>();

            // The true argument also finds inactive children, so windows that start closed are
            // still registered.
            UIWindowComponent[] loadedWindows = GetComponentsInChildren<UIWindowComponent>(true);
            for(int i = 0; i < loadedWindows.Length; i++)
            {
                LoadedWindows.Add(loadedWindows[i]);
            }

            for (int i = 0; i < _windows.Length; i++)
            {
                // Entries without a prefab are skipped entirely.
                if (null == _windows[i].WindowPrefab)
                {
                    continue;
                }
                // Preloaded prefabs are instantiated now and never enter ToLoadWindows, so they
                // cannot be loaded a second time through LoadWindow.
                if (_windows[i].Preload && _windows[i].WindowPrefab != null)
                {
                    LoadedWindows.Add(AddNewWindow(_windows[i].WindowPrefab));
                }
                else if (_windows[i].WindowPrefab != null)
                {
                    // When two lazy entries share an id, the first one is kept and the later one
                    // is only logged.
                    if (ToLoadWindows.ContainsKey(_windows[i].WindowPrefab.Id))
                    {
                        Debug.LogError($"[UI] Window with id: {_windows[i].WindowPrefab.Id} already exists.");
                    }
                    else
                    {
                        ToLoadWindows.Add(_windows[i].WindowPrefab.Id, _windows[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Each call instantiates a fresh copy, and the entry stays in ToLoadWindows. The manager
        /// calls this only for ids it has not registered yet. An unknown id logs an error and
        /// returns null.
        /// </summary>
        public UIWindowComponent LoadWindow(UIWindowID id)
        {
            if (!ToLoadWindows.ContainsKey(id))
            {
                Debug.LogError($"[UI] Window with id: {id} not exisists in this group.");
                return null;
            }
            return AddNewWindow(ToLoadWindows[id].WindowPrefab);
        }

        private UIWindowComponent AddNewWindow(UIWindowComponent windowPrefab)
        {
            // Passing false keeps the prefab's local layout under this object instead of
            // preserving its world position.
            UIWindowComponent newWindow = Instantiate(windowPrefab, transform, false);
            // The new instance is active only if its controller says the window starts open;
            // otherwise it waits hidden until opened.
            newWindow.gameObject.SetActive(newWindow.WindowController.StartsAsOpen);

            return newWindow;
        }

        /// <summary>
        /// In the editor, counts the entries whose controller id matches the first entry that has a
        /// prefab, and warns when that id occurs more than once.
        /// </summary>
        void OnValidate()
        {
            foreach(WindowsReference window in _windows)
            {
                if (null != window.WindowPrefab)
                {
                    int count = _windows.Where(x => null != x.WindowPrefab && x.WindowPrefab.WindowController.Id == window.WindowPrefab.WindowController.Id).Count();
                    if (count > 1)
                    {
                        Debug.LogWarning($"[UI] Windows with same id: {window.WindowPrefab.WindowController.Id} already assigned tot this group");
                    }
                    break;
                }
            }

        }

        /// <summary>
        /// One inspector entry: a window prefab plus a flag choosing instantiation in Initialize
        /// rather than on first request.
        /// </summary>
        [Serializable]
        public class WindowsReference
        {
            public UIWindowComponent WindowPrefab { get { return _windowPrefab; } }
            public bool Preload { get { return _preload; } }

            [SerializeField]
            private UIWindowComponent _windowPrefab;
            [SerializeField]
            private bool _preload;
        }
    }
}
