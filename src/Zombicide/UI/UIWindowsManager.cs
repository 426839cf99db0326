/*
 * Central singleton for the window stack. Start waits for the scene loader, creates the lock layer
 * and the back button handler, finds every window group and registers the windows they hold.
 * Windows not yet instantiated are loaded from their group the first time their id is requested.
 * Open and Close keep an ordered list of opened controllers. Its last non-dumb entry is the
 * current window. They reorder siblings and run ControllStack, which refreshes the lock layer and
 * enables or disables covered windows. Queued requests are opened one per frame, only when no
 * non-dumb window is open and no tutorial is active. Their promises are resolved with the window
 * or rejected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RSG;
using UnityEngine;

using Selrolor.Zombicide.UI.UnlockingLevels;
using Zenject;

using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.UI
{
    public class UIWindowsManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; later managers remove their own component instead of replacing
        /// it.
        /// </summary>
        public static UIWindowsManager Instance = null;

        /// <summary>
        /// Raised after Open, Close, Enqueue, CloseAll and DequeueAll, so listeners can re-read the
        /// window and queue state.
        /// </summary>
        public event Action StateUpdated;
        public event Action<UIWindowID> OnWindowOpened;
        public event Action<UIWindowID> OnWindowClosed;

        /// <summary>
        /// Returns the component that owns the current controller, or null when no non-dumb window
        /// is open.
        /// </summary>
        public UIWindowComponent CurrentWindow {
            get
            {
                return _currentWindow != null ? _currentWindow.Parent : null;
            }
        }

        /// <summary>
        /// The controller of the window opened or closed just before; the lock layer uses it to
        /// place and fade itself.
        /// </summary>
        public UIWindowComponent PreviousWindow {
            get
            {
                return _previousWindow != null ? _previousWindow.Parent : null;
            }
        }

        public bool IsInitialized { get; private set; }


        [Inject] SceneLoader sceneLoader;

        [SerializeField]
        private UIWindowsLockLayer _lockLayerPrefab;
        [Tooltip("Actions that will be executed on back button when all windows closed")]
        [SerializeField]
        private BasicAction[] _backButtonActoins;

        private UIWindowsLockLayer _lockLayer;   

        /// <summary>
        /// One controller per window id; registration keeps the first window with a given id and
        /// rejects later ones.
        /// </summary>
        private Dictionary<UIWindowID, UIWindowController> _allLoadedWindows = new Dictionary<UIWindowID, UIWindowController>();
        private HashSet<UIWindowsGroup> _windowsGroups = new HashSet<UIWindowsGroup>();

        /// <summary>
        /// Ordered oldest to newest. Reopening moves a controller to the end, so reverse loops
        /// visit the topmost windows first.
        /// </summary>
        private List<UIWindowController> _openedWindows = new List<UIWindowController>();
        /// <summary>
        /// Always the newest non-dumb entry in the opened list, or null; dumb windows never become
        /// current.
        /// </summary>
        private UIWindowController _currentWindow = null;
        private UIWindowController _previousWindow = null;
        /// <summary>
        /// Requests in arrival order, each paired with the promise returned by Enqueue.
        /// </summary>
        private Queue<KeyValuePair<UIWindowID, IPendingPromise<UIWindowComponent>>> _queuedWindows = new Queue<KeyValuePair<UIWindowID, IPendingPromise<UIWindowComponent>>>();

        private TutorialManager _tutorialManager;
        
        /// <summary>
        /// Only non-dumb windows count. If just dumb windows are open this returns false, and
        /// Update may dequeue.
        /// </summary>
        public bool IsAnyOpened()
        {
            bool isAny = false;
            for (int i = _openedWindows.Count - 1; i >= 0; i--)
            {
                if (_openedWindows[i].IsDumbWindow)
                {
                    continue;
                }
                isAny = true;
                break;
            }
            return isAny;
        }

        public bool IsAnyQueued()
        {
            return _queuedWindows.Count > 0;
        }

        /// <summary>
        /// A missing window is unavailable. A window without an unlock watcher is always available.
        /// The watcher is refreshed before its flag is read, so the answer reflects current
        /// progress.
        /// </summary>
        public bool IsAvailable(UIWindowID id)
        {
            UIWindowComponent window = GetWindow(id);
            if (window == null)
            {
                return false;
            }
            UIUnlockingLevelAvailability lockWatcher = window.GetComponent<UIUnlockingLevelAvailability>();
            if (null == lockWatcher)
            {
                return true;
            }
            lockWatcher.Refresh();
            return lockWatcher.IsAvailable;
        }

        public bool IsOpened(UIWindowID id)
        {
            return _openedWindows.Any(window => window.Id == id);
        }

        public bool IsQueued(UIWindowID id)
        {
            return _queuedWindows.Any(kv => kv.Key == id);
        }

        /// <summary>
        /// Bypasses the open-window and tutorial checks of Update. The queue must not be empty,
        /// because Queue.Dequeue throws on an empty queue.
        /// </summary>
        public void ForceDequing()
        {
            DequeWindow();
        }

        public UIWindowComponent Open(UIWindowID id)
        {
            // Loads the window from its group first if it has not been instantiated yet.
            RefreshRequestedWindows(id);

            if (!_allLoadedWindows.ContainsKey(id))
            {
                Debug.LogError($"[UI] Window with ID: {id} was not added to manager");
                return null;
            }

            UIWindowController controller = _allLoadedWindows[id];

            // Reopening the current window is a no-op: no event, no reordering and no state
            // notification.
            if (_currentWindow == controller)
            {
                return controller.Parent;
            }

            // A window without an owning component or without a parent transform is returned as
            // is, without being opened.
            if (controller.Parent == null || controller.Parent.transform.parent == null)
            {
                return controller.Parent;
            }

            controller.Open();
            if (null != OnWindowOpened)
            {
                OnWindowOpened(id);
            }
            // The old current window becomes the previous one before any auto-close, so the lock
            // layer sees what was covered.
            _previousWindow = _currentWindow;

            // A covered window marked to auto-close is closed unless the new window is an overlay.
            // That Close resets _currentWindow, which is overwritten again below for non-dumb
            // windows.
            if(null != _previousWindow &&  _previousWindow.AutoCloseWhenCovered && !controller.IsOverlay)
            {
                Close(_previousWindow.Id);
            }

            // Puts the window on top of its siblings but below any open always-on-top window in
            // the same parent.
            controller.Parent.transform.SetSiblingIndex(GetMaxSibling(controller));

            // A window already in the list is moved to the end so it counts as the newest.
            if (_openedWindows.Contains(controller))
            {
                _openedWindows.Remove(controller);
                _openedWindows.Add(controller);
            }
            else
            {
                _openedWindows.Add(controller);
            }

            // Dumb windows are opened and listed but change neither the current window nor the
            // enabled state of others.
            if (!controller.IsDumbWindow)
            {
                _currentWindow = controller;
            }
            if (!controller.IsDumbWindow)
            {
                ControllStack();
            }
            NotifyStateUpdated();
            return controller.Parent;
        }

        public UIWindowComponent OpenIfAvailable(UIWindowID id)
        {
            if (IsAvailable(id))
            {
                return Open(id);
            }
            return null;
        }

        /// <summary>
        /// Unknown ids and windows without an owning component are ignored.
        /// </summary>
        public void Close(UIWindowID id)
        {
            if (!_allLoadedWindows.ContainsKey(id))
            {
                return;
            }
            UIWindowController controller = _allLoadedWindows[id];
            if (null == controller.Parent)
            {
                return;
            }
            if (!controller.IsDumbWindow)
            {
                // Remembered even though it is closing; the sibling placement below and the lock
                // layer fade both need the closed window.
                _previousWindow = controller;
            }
            _openedWindows.Remove(controller);
            controller.Close();
            if (null != OnWindowClosed)
            {
                OnWindowClosed(id);
            }
            
            // Closing a dumb window leaves the current window and stack untouched, and raises no
            // StateUpdated.
            if (controller.IsDumbWindow)
            {
                return;
            }
            _currentWindow = null;
            // The new current window is the newest non-dumb window still open; it stays null if
            // there is none.
            for (int i = _openedWindows.Count - 1; i >= 0; i--)
            {
                if (!_openedWindows[i].IsDumbWindow)
                {
                    _currentWindow = _openedWindows[i];
                    // After a full-screen window closes, the revealed window goes to the top.
                    // Otherwise it goes just below the closed window's index; for example, a popup
                    // closed at index 6 puts the revealed window at 5.
                    _currentWindow.Parent.transform.SetSiblingIndex(_previousWindow != null && _previousWindow.IsFullScreen 
                                                                        ? GetMaxSibling(_currentWindow) 
                                                                        : _previousWindow.Parent.transform.GetSiblingIndex() - 1);
                    break;
                }
            }
            ControllStack();
            NotifyStateUpdated();
        }

        /// <summary>
        /// The promise stays pending until Update or ForceDequing reaches this request. It resolves
        /// with the window after opening it, or rejects if the id is unknown.
        /// </summary>
        public IPromise<UIWindowComponent> Enqueue(UIWindowID id)
        {
            Promise<UIWindowComponent> promise = new Promise<UIWindowComponent>();
            _queuedWindows.Enqueue(new KeyValuePair<UIWindowID, IPendingPromise<UIWindowComponent>>(id, promise));
            NotifyStateUpdated();
            return promise;
        }

        /// <summary>
        /// Also loads the window lazily. An unknown id logs an error and returns null.
        /// </summary>
        public UIWindowComponent GetWindow(UIWindowID id)
        {
            RefreshRequestedWindows(id);

            if (!_allLoadedWindows.ContainsKey(id))
            {
                Debug.LogError($"[UI] Window with ID: {id} was not added to manager");
                return null;
            }

            return _allLoadedWindows[id].Parent;
        }

        /// <summary>
        /// Works on a snapshot, from newest to oldest. It skips dumb windows, windows that ignore
        /// closing unless force is set, and any window no longer in the live list when its turn
        /// comes. With exceptCurrent the current window is left open. With dequeue the pending
        /// requests are dropped without settling their promises.
        /// </summary>
        public void CloseAll(bool force = false, bool dequeue = false, bool exceptCurrent = false)
        {
            if (dequeue)
            {
                _queuedWindows.Clear();
            }

            List<UIWindowController> temp = _openedWindows.ToList();
            if (exceptCurrent)
            {
                temp.Remove(_currentWindow);
            }

            for (int i = temp.Count - 1; i >= 0; i--)
            {
                UIWindowController window = temp[i];

                if (window.IsDumbWindow)
                {
                    continue;
                }

                if (window.IgnoreClosing && !force)
                {
                    continue;
                }

                if (!_openedWindows.Contains(window))
                {
                    continue;
                }

                Close(window.Id);
            }
            NotifyStateUpdated();
        }

        public void DequeueAll()
        {
            _queuedWindows.Clear();
            NotifyStateUpdated();
        }

        /// <summary>
        /// A second manager destroys only its own component, not the GameObject it sits on.
        /// </summary>
        void Awake()
        {
            if (null == Instance)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(gameObject.GetComponent<UIWindowsManager>());
            }
        }

        /// <summary>
        /// Waits frame by frame until the injected scene loader reports done. With no loader
        /// injected it continues at once.
        /// </summary>
        IEnumerator Start()
        {
            while (sceneLoader != null && !sceneLoader.IsDone)
            {
                yield return null;
            }

            if (_lockLayerPrefab != null)
            {
                _lockLayer = Instantiate(_lockLayerPrefab, transform, false);
            }

            // The back handler is created here so it gets the actions configured on this manager.
            UIWindowsBackButtonHandler backHandler = gameObject.AddComponent<UIWindowsBackButtonHandler>();
            backHandler.ExtraActions = _backButtonActoins;

            RefreshWindowsGroups();

            // Registers every window the groups already hold; lazy entries are added later on
            // request.
            foreach (UIWindowsGroup group in _windowsGroups)
            {
                foreach (UIWindowComponent window in group.LoadedWindows)
                {
                    AddWindow(window);
                }
            }

            // Update ignores the queue until this flag is set, so requests made during loading
            // wait.
            IsInitialized = true;
            // Runs one queue check right away instead of waiting a frame.
            Update();
        }

        /// <summary>
        /// Opens at most one queued window per frame. It waits while a non-dumb window is open or a
        /// tutorial is active.
        /// </summary>
        void Update()
        {
            if (!IsInitialized)
                return;

            // dequing
            if (_queuedWindows.Count == 0)
            {
                return;
            }

            // only if there is no opened windows
            if (IsAnyOpened())
            {
                return;
            }

            // Resolved on first need and cached. If it resolves to null, the lookup repeats on
            // each frame that reaches this point.
            if (_tutorialManager == null)
            {
                _tutorialManager = Zenject.ZenjectLocator.GetContainer(this).TryResolve<TutorialManager>();
            }

            // ...and we should not wait for tutorial
            if (_tutorialManager != null && _tutorialManager.IsAnyActive())
            {
                return;
            }
            DequeWindow();

        }

        /// <summary>
        /// A duplicate id logs both windows as context and is ignored. The controller's
        /// component-side open and close calls are routed back through Open and Close so the stack
        /// stays in sync.
        /// </summary>
        private void AddWindow(UIWindowComponent window)
        {
            UIWindowController controller = window.WindowController;
            if (_allLoadedWindows.ContainsKey(controller.Id))
            {
                Debug.LogError($"[UI] Window with id: {controller.Id} already exists.", window);
                Debug.LogError($"Existing window with same id. (context)", _allLoadedWindows[controller.Id].Parent);
                return;
            }

            _allLoadedWindows.Add(controller.Id, controller);
            controller.OnOpenThruComponent = WindowOpenedThruComponnet;
            controller.OnCloseThruComponent = WindowClosedThruComponent;

            // Windows that start open join the opened list but do not become current until opened
            // through the manager.
            if (controller.StartsAsOpen)
            {
                _openedWindows.Add(controller);
            }
            // Initial order: always-on-top windows go last, so they draw above the others; all
            // others go first.
            if (controller.IsAlwaysOnTop)
            {
                controller.Parent.transform.SetAsLastSibling();
            }
            else
            {
                controller.Parent.transform.SetAsFirstSibling();
            }
            
        }

        private void WindowOpenedThruComponnet(UIWindowID id)
        {
            Open(id);
        }

        private void WindowClosedThruComponent(UIWindowID id)
        {
            Close(id);
        }

        /// <summary>
        /// Walks the opened list from newest to oldest and enables what should be visible. The
        /// current window is always enabled. Older windows are enabled if they are full screen or
        /// the current window is an overlay, down to and including the first full-screen one.
        /// Everything further down is disabled, except windows that ignore closing. For example,
        /// with A full screen, then popups B and C where C is current, B is disabled while A and C
        /// stay enabled.
        /// </summary>
        private void ControllStack()
        {
            if (null != _lockLayer)
            {
                _lockLayer.Refresh();
            }

            bool lastOpenFullScreen = false;
            for (int i = _openedWindows.Count - 1; i >= 0; i--)
            {
                if (_openedWindows[i] == _currentWindow)
                {
                    if (!_openedWindows[i].IsEnabled) _currentWindow.Enable();
                    if (_currentWindow.IsFullScreen) lastOpenFullScreen = true;
                    continue;
                }
                if (!lastOpenFullScreen && (_openedWindows[i].IsFullScreen || (_currentWindow != null && _currentWindow.IsOverlay)))
                {
                    if (!_openedWindows[i].IsEnabled) _openedWindows[i].Enable();
                    lastOpenFullScreen = _openedWindows[i].IsFullScreen;
                }
                else if (!_openedWindows[i].IgnoreClosing) {
                    if (_openedWindows[i].IsEnabled) _openedWindows[i].Disable();
                }
            }
        }

        /// <summary>
        /// Tries groups that are already known first. Only if the id is still missing does it
        /// rescan the scene for new groups and try again.
        /// </summary>
        private void RefreshRequestedWindows(UIWindowID id)
        {
            if (_allLoadedWindows.ContainsKey(id))
            {
                return;
            }
            AddRequestedWindows(id);

            if (_allLoadedWindows.ContainsKey(id))
            {
                return;
            }
            RefreshWindowsGroups();
            AddRequestedWindows(id);
        }

        /// <summary>
        /// GetWindow loads the window lazily if needed. The promise is resolved with the component
        /// after Open, or rejected when the id cannot be found.
        /// </summary>
        private void DequeWindow()
        {
            KeyValuePair<UIWindowID, IPendingPromise<UIWindowComponent>> kv = _queuedWindows.Dequeue();
            UIWindowID key = kv.Key;

            IPendingPromise<UIWindowComponent> resolver = kv.Value;

            UIWindowComponent value = GetWindow(key);
            if (value != null)
            {
                Debug.Log("open queued " + key);
                Open(key);
                resolver.Resolve(value);
            }
            else
            {
                resolver.Reject(new InvalidOperationException($"Window {{{key}}} was not added to manager"));
            }
        }

        /// <summary>
        /// Only the first group that lists the id is asked; if its load fails, the id stays
        /// unregistered.
        /// </summary>
        private void AddRequestedWindows(UIWindowID id)
        {
            if (!_allLoadedWindows.ContainsKey(id))
            {
                foreach (UIWindowsGroup group in _windowsGroups)
                {
                    if (group.ToLoadWindows.ContainsKey(id))
                    {
                        UIWindowComponent window = group.LoadWindow(id);
                        if (window != null)
                        {
                            AddWindow(window);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// FindObjectsOfTypeAll also returns inactive groups. Each group is initialized exactly
        /// once, when it is first seen.
        /// </summary>
        private void RefreshWindowsGroups()
        {
            UIWindowsGroup[] groups = UnityEngine.Resources.FindObjectsOfTypeAll<UIWindowsGroup>();
            foreach (UIWindowsGroup group in groups)
            {
                if (!_windowsGroups.Contains(group))
                {
                    group.Initialize();
                    _windowsGroups.Add(group);
                }
            }
        }

        /// <returns>
        /// max hierarchy index of this - 1
        ///
        /// if window is alaways on taop get max hierarchy index
        /// </returns>
        private int GetMaxSibling(UIWindowController window)
        {
            if (window == null || null == window.Parent)
            {
                return 0;
            }

            // Example: with 8 children under the window's parent the start value is 7.
            int max = window.Parent.transform.parent.childCount - 1;

            if (window.IsAlwaysOnTop) return max;
            
            // Each open always-on-top window in the same parent lowers the limit to one below it,
            // and the last such window in the list wins. For example, one at index 7 gives 6.
            for (int i = 0; i < _openedWindows.Count; i++)
            {
                if (_openedWindows[i].IsAlwaysOnTop && _openedWindows[i].Parent.transform.parent == window.Parent.transform.parent)
                {
                    max = _openedWindows[i].Parent.transform.GetSiblingIndex() - 1;
                }
            }

            return max;
        }

        private void NotifyStateUpdated()
        {
            if (StateUpdated != null)
            {
                StateUpdated();
            }
        }
    }
}
