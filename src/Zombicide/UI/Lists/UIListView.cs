/*
 * Builds a Unity list from an enumerable data source by turning each element into an instance of a
 * named prefab template, spreading the instantiation over several frames. Instances are pooled per
 * template name: refresh takes them from the pool, and dispose deactivates them and puts them
 * back. Refresh stops any running refresh, disposes the current items, starts a one-time prewarm,
 * binds to the source as data set, change notifier and controller, then runs RefreshCorutine. Both
 * coroutines run on a shared hidden holder object. Prewarming waits while a refresh is running,
 * and any property change on the source rebuilds the whole list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI.Lists
{
    /// <summary>
    /// Serializable description of one item kind: its lookup name, how many instances Prepare
    /// prewarms into the pool (Capacity), the prefab, and an optional parent and spawn pose.
    /// </summary>
    [Serializable]
    public class UIListViewItemTemplate
    {
        [SerializeField]
        [FormerlySerializedAs("name")]
        public string Name;

        [SerializeField]
        [FormerlySerializedAs("capacity")]
        public int Capacity;

        [SerializeField]
        [FormerlySerializedAs("parent")]
        public Transform Parent;

        [SerializeField]
        [FormerlySerializedAs("position")]
        public Transform Position;

        [SerializeField]
        [FormerlySerializedAs("prefab")]
        public Transform Prefab;



        /// <summary>
        /// Returns null when no prefab is set. With a Position, the clone is created at that
        /// transform's world pose and keeps it when reparented. Without one, the clone is
        /// reparented keeping its prefab local values.
        /// </summary>
        public Transform Instantiate()
        {
            if (Prefab == null) return null;

            bool hasPosition = Position != null;
            Transform instance = (hasPosition ? GameObject.Instantiate(Prefab, Position.position, Position.rotation) : GameObject.Instantiate(Prefab));
            if (instance != null && Parent != null)
            {
                instance.SetParent(Parent, hasPosition);
            }

            return instance;
        }
    }

    public class UIListView : UIRefreshable, IUIDataSetView
    {
        /// <summary>
        /// The explicit interface member exposes the same serialized source as an object.
        /// </summary>
        object IUIDataSetView.Source { get { return this.source; } }

        public MonoBehaviour Source
        {
            get { return this.source; }
            // Assigning the current source does nothing; any other value releases the old items
            // and subscription first and then rebuilds from the new source.
            set
            {
                if (value == this.source) return;

                this.Dispose();
                this.source = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Coroutines run on this holder rather than on the list itself, so they keep running while
        /// this component is disabled; that is why they check the destroyed state after each yield.
        /// </summary>
        private UIListViewCoroutineHolder coroutineHolder;



        private IUIDataSet dataSet;
        private INotifyPropertyChanged dataSetNotify;
        private IUIDataSetController dataSetController;

        [SerializeField]
        private MonoBehaviour source;

        [SerializeField]
        private int maxInstantiationsPerFrame;

        [SerializeField]
        private float maxTimePerFrame;

        /// <summary>
        /// Non-null only while RefreshCorutine is running; Refresh uses it to stop a previous run
        /// and PrepareCorutine polls it to pause.
        /// </summary>
        private IEnumerator refreshCoroutine;

        [SerializeField]
        private UIListViewItemTemplate[] templates;

        [SerializeField]
        private UnityEvent onItemsStartingRefresh;

        [SerializeField]
        private UnityEvent onItemsPrepared;

        [SerializeField]
        private UnityEvent onItemsDisposed;

        [SerializeField]
        private UnityEvent onItemsRefreshed;

        /// <summary>
        /// Set on the first Prepare call and never cleared, so prewarming runs at most once per
        /// component.
        /// </summary>
        private bool uiListItemsPrepeared;
        /// <summary>
        /// Built lazily from templates; when names repeat, the first entry wins.
        /// </summary>
        private Dictionary<string, UIListViewItemTemplate> uiListItemsTemplates;

        private readonly List<UIListViewItem> uiListItems = new List<UIListViewItem>();
        /// <summary>
        /// Inactive instances keyed by template name, reused last-in first-out.
        /// </summary>
        private readonly Dictionary<string, List<Transform>> uiListItemsPools = new Dictionary<string, List<Transform>>();



        /// <summary>
        /// Pops the newest pooled instance and reactivates it unless forceInstantiate is set, which
        /// Prepare uses so the pool grows. Otherwise clones the template; null when the name is
        /// unknown (an error is logged) or the template has no prefab.
        /// </summary>
        private Transform CreateItemInstance(string template, bool forceInstantiate = false)
        {
            Transform instance = null;
            List<Transform> instancePool = null;
            if (!forceInstantiate && uiListItemsPools.TryGetValue(template, out instancePool) && instancePool.Count > 0)
            {
                int index = instancePool.Count - 1;
                instance = instancePool[index];
                instance.gameObject.SetActive(true);
                instancePool.RemoveAt(index);
            }

            // create prefab instance with calibration
            if (instance == null)
            {
                UIListViewItemTemplate uiListItemTemplate = GetItemTemplate(template);
                if (uiListItemTemplate != null)
                {
                    instance = uiListItemTemplate.Instantiate();
                }
            }

            return instance;
        }

        /// <summary>
        /// Logs an error and returns null for a name missing from the lookup.
        /// </summary>
        private UIListViewItemTemplate GetItemTemplate(string template)
        {
            UIListViewItemTemplate uiListItemTemplate = null;

            if (uiListItemsTemplates == null)
            {
                GenerateItemTemplateLookup();
            }

            bool isPatternFound = uiListItemsTemplates.TryGetValue(template, out uiListItemTemplate);
            if (!isPatternFound)
            {
                Debug.LogError(string.Format("[UI][Lists] Template with name '{0}' not found", template), this);
            }

            return uiListItemTemplate;
        }

        /// <summary>
        /// Skips null entries and any name already added.
        /// </summary>
        private void GenerateItemTemplateLookup()
        {
            uiListItemsTemplates = new Dictionary<string, UIListViewItemTemplate>();
            for (int i = 0; i < this.templates.Length; i++)
            {
                UIListViewItemTemplate uiListItemTemplate = this.templates[i];
                if (uiListItemTemplate == null
                    || uiListItemsTemplates.ContainsKey(uiListItemTemplate.Name)
                )
                {
                    continue;
                }

                uiListItemsTemplates[uiListItemTemplate.Name] = uiListItemTemplate;
            }
        }

        /// <summary>
        /// Reuses the cached holder, then any holder already in the scene, and only then creates a
        /// GameObject hidden from the hierarchy and inspector and not saved in the editor.
        /// </summary>
        private UIListViewCoroutineHolder GetCoroutineHolder()
        {
            if (coroutineHolder != null)
            {
                return coroutineHolder;
            }

            coroutineHolder = UnityEngine.Object.FindObjectOfType<UIListViewCoroutineHolder>();
            if (coroutineHolder == null)
            {
                GameObject coroutineHolderObject = new GameObject(string.Format("_{0}", typeof(UIListViewCoroutineHolder).Name));
                coroutineHolder = coroutineHolderObject.AddComponent<UIListViewCoroutineHolder>();
                coroutineHolder.gameObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector | HideFlags.DontSaveInEditor;
            }

            return coroutineHolder;
        }

        /// <summary>
        /// Null instances are ignored. Instances of a known template are deactivated and pooled,
        /// and the pool list is created on first use. Instances of an unknown template are
        /// destroyed.
        /// </summary>
        private void RecycleItemInstance(string template, Transform instance)
        {
            if (instance == null)
            {
                return;
            }

            // try pool item
            UIListViewItemTemplate uiListItemTemplate = GetItemTemplate(template);
            if (uiListItemTemplate != null)
            {
                List<Transform> instancePool = null;
                uiListItemsPools.TryGetValue(template, out instancePool);
                if (instancePool == null)
                {
                    instancePool = new List<Transform>();
                    uiListItemsPools.Add(template, instancePool);
                }

                instance.gameObject.SetActive(false);
                instancePool.Add(instance);

                return;
            }

            // destroy item
            GameObject.Destroy(instance.gameObject);
        }

        /// <summary>
        /// Walks the live items from last to first: each is pooled, its UIDisposable children are
        /// disposed and the controller is told. It then unsubscribes from change notifications,
        /// drops the source interfaces and raises onItemsDisposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();


            for (int i = uiListItems.Count - 1; i >= 0; i--)
            {
                UIListViewItem uiListItem = uiListItems[i];
                this.RecycleItemInstance(uiListItem.Template, uiListItem.Instance);

                if (uiListItem.Instance != null)
                {
                    UIDisposable.DisposeChildren(uiListItem.Instance);
                }

                if (this.dataSetController != null)
                {
                    this.dataSetController.OnElementDestroy(uiListItem);
                }
            }
            uiListItems.Clear();


            if (dataSetNotify != null)
            {
                dataSetNotify.PropertyChanged -= this.OnDataSetPropertyChanged;
            }

            this.dataSet = null;
            this.dataSetNotify = null;
            this.dataSetController = null;

            onItemsDisposed.Invoke();
        }

        /// <summary>
        /// Starts prewarming on the holder once; later calls return immediately.
        /// </summary>
        public virtual void Prepare()
        {
            if (uiListItemsPrepeared)
            {
                return;
            }
            uiListItemsPrepeared = true;

            this.GetCoroutineHolder().StartCoroutine(this.PrepareCorutine());
        }

        public override void Refresh()
        {
            this.onItemsStartingRefresh.Invoke();

            base.Refresh();


            // stop refresh
            if (refreshCoroutine != null)
            {
                // Stopped before Dispose so an old run cannot keep adding items to the list being
                // cleared.
                this.GetCoroutineHolder().StopCoroutine(this.refreshCoroutine);
                this.refreshCoroutine = null;
            }

            // dispose prev
            this.Dispose();

            // Called on every refresh but effective only the first time.
            this.Prepare();
            if (this.source == null) return;

            // start
            this.dataSet = this.source as IUIDataSet;
            this.dataSetNotify = this.source as INotifyPropertyChanged;
            this.dataSetController = this.source as IUIDataSetController;
            // A source that is not an IUIDataSet leaves the list empty with no subscription.
            if (this.dataSet == null) return;

            if (this.dataSetNotify != null)
            {
                // Dispose has just removed the handler, so it is attached only once.
                this.dataSetNotify.PropertyChanged += OnDataSetPropertyChanged;
            }

            // start refresh
            this.refreshCoroutine = this.RefreshCorutine();
            this.GetCoroutineHolder().StartCoroutine(this.refreshCoroutine);
        }

        /// <summary>
        /// Ignores events unless the current source is the subscribed notifier; any property name
        /// triggers a full rebuild.
        /// </summary>
        private void OnDataSetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!object.ReferenceEquals(this.source, this.dataSetNotify)) return;
            this.Refresh();
        }

        /// <summary>
        /// Creates Capacity fresh instances for each template with a name and pools them, stopping
        /// a template early if creation fails. Before each instance it waits until no refresh is
        /// running. Frame budget example: with maxInstantiationsPerFrame 5 it yields after every
        /// fifth instance; with maxTimePerFrame 0.01 it yields once 10 ms have passed since the
        /// last yield. A value of zero or less turns that limit off.
        /// </summary>
        protected virtual IEnumerator PrepareCorutine()
        {
            int frameRemainInstantiations = maxInstantiationsPerFrame;
            DateTime frameStartTime = DateTime.UtcNow;

            for (int i = 0; i < templates.Length; i++)
            {
                UIListViewItemTemplate uiListItemTemplate = templates[i];
                if (uiListItemTemplate == null || uiListItemTemplate.Name == null)
                {
                    continue;
                }

                string template = uiListItemTemplate.Name;

                int count = uiListItemTemplate.Capacity;
                while (count-- > 0)
                {
                    // non block - wait
                    while (this && this.refreshCoroutine != null)
                    {
                        yield return null;
                    }
                    // Unity's destroyed-object check ends the coroutine once this component is
                    // gone, since the holder outlives it.
                    if (!this) yield break;

                    Transform instance = this.CreateItemInstance(template, true);
                    if (instance == null) break;

                    this.RecycleItemInstance(template, instance);

                    // The counter is decremented only when the count limit is enabled, because of
                    // short-circuit evaluation.
                    bool isFrameEnded = ((this.maxInstantiationsPerFrame > 0 && --frameRemainInstantiations <= 0)
                            || (this.maxTimePerFrame > 0f && (DateTime.UtcNow - frameStartTime).TotalSeconds >= this.maxTimePerFrame)
                        );

                    if (isFrameEnded)
                    {
                        yield return null;
                        if (!this) yield break;

                        frameRemainInstantiations = maxInstantiationsPerFrame;
                        frameStartTime = DateTime.UtcNow;
                    }
                }
            }

            // Not raised if the component was destroyed mid-run.
            this.onItemsPrepared.Invoke();
        }

        /// <summary>
        /// Creates one item per data element, each paired with its running index and template name,
        /// hands it to the views under its instance and reports it to the controller, using the
        /// same frame budget as PrepareCorutine. Clearing refreshCoroutine at the end lets a
        /// waiting prewarm continue.
        /// </summary>
        protected virtual IEnumerator RefreshCorutine()
        {
            int frameRemainInstantiations = maxInstantiationsPerFrame;
            DateTime frameStartTime = DateTime.UtcNow;

            int index = 0;
            foreach (object data in dataSet)
            {
                // Every element uses the first template's name; with no templates, or a null first
                // name, every element is skipped.
                string template = this.templates.Length > 0 ? this.templates[0].Name : null;
                if (template == null)
                {
                    continue;
                }

                Transform instance = this.CreateItemInstance(template);
                if (instance == null)
                {
                    continue;
                }

                // The index advances only for created items, so indices stay contiguous even when
                // some elements are skipped.
                UIListViewItem uiListItem = new UIListViewItem(data, index++, instance, this, template);
                uiListItems.Add(uiListItem);

                if (uiListItem.Instance != null)
                {
                    // Pooled instances keep their old sibling slot; moving each to the end makes
                    // hierarchy order follow data order.
                    instance.SetAsLastSibling();
                }

                UIContainer<IUIDataSetElementView>.InstallInChildren(uiListItem.Instance, uiListItem);

                if (this.dataSetController != null)
                {
                    this.dataSetController.OnElementInstantiate(uiListItem);
                }


                bool isFrameEnded = ((this.maxInstantiationsPerFrame > 0 && --frameRemainInstantiations <= 0)
                        || (this.maxTimePerFrame > 0f && (DateTime.UtcNow - frameStartTime).TotalSeconds >= this.maxTimePerFrame)
                    );

                if (isFrameEnded)
                {
                    yield return null;
                    if (!this) yield break;

                    frameRemainInstantiations = maxInstantiationsPerFrame;
                    frameStartTime = DateTime.UtcNow;
                }
            }

            this.onItemsRefreshed.Invoke();

            this.refreshCoroutine = null;
        }

        /// <summary>
        /// Falls back to an IUIDataSet component on the same GameObject when no source is assigned,
        /// and warns if there still is none. The template lookup is built before base.Start, and
        /// prewarming starts afterwards.
        /// </summary>
        protected override void Start()
        {
            if (this.source == null)
            {
                // zero extra allocation
                this.source = this.GetComponent<IUIDataSet>() as MonoBehaviour;
            }

            if (this.source == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("source"), this);
            }

            if (this.uiListItemsTemplates == null)
            {
                GenerateItemTemplateLookup();
            }

            base.Start();

            // prepear instances pool
            this.Prepare();
        }

        /// <summary>
        /// Destroys only the pooled, inactive instances and empties the pools; live items are not
        /// destroyed here.
        /// </summary>
        protected override void OnDestroy()
        {
            foreach (KeyValuePair<string, List<Transform>> instancePoolPair in this.uiListItemsPools)
            {
                List<Transform> templateInstances = instancePoolPair.Value;
                int i = templateInstances.Count;
                while (i-- > 0)
                {
                    Transform instance = templateInstances[i];
                    if (instance != null)
                    {
                        GameObject.Destroy(instance.gameObject);
                    }
                }
            }
            this.uiListItemsPools.Clear();

            base.OnDestroy();
        }

        /// <summary>
        /// An empty component whose only job is to host the list coroutines.
        /// </summary>
        private class UIListViewCoroutineHolder : MonoBehaviour
        {
        }
    }
}
