/*
 * Runs the character list screen. It supplies list items in a fixed category order, keeps every
 * instantiated element view, and shows or hides those views for three filters: all items, by
 * class, and owned only. Sorting reorders the views' sibling positions in the hierarchy. After
 * Start it listens to inventory changes and re-sorts when a changed item is a currency of the
 * characters group. ListItemComparer ranks owned characters first, then play-reward characters,
 * bundles, paid characters and the remaining locked characters, breaking ties by item Id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using Selrolor.Zombicide.UI.DataSets;
using UThread = System.Threading.Thread;
using UObject = UnityEngine.Object;

namespace Selrolor.Zombicide.UI
{
    public class UICharacterListController : UIDataSetController<ICharacterListItem>
    {
        /// <summary>
        /// BlockTabs and UnblockTabs toggle raycast blocking on this group; both do nothing when it
        /// is unassigned.
        /// </summary>
        [SerializeField]
        private CanvasGroup tabsContainer;

        IBackendInventory _inventroy;

        BackendManager _backend;

        public void BlockTabs()
        {
            if (null == this.tabsContainer)
                return;

            this.tabsContainer.blocksRaycasts = false;
        }

        public void UnblockTabs()
        {
            if (null == this.tabsContainer)
                return;

            this.tabsContainer.blocksRaycasts = true;
        }

        /// <summary>
        /// Starting an enumeration empties the collected views; OnElementInstantiate collects them
        /// again one by one.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            _elements.Clear();
            if (this.Data == null)
                return Enumerable.Empty<ICharacterListItem>().GetEnumerator();
            // Items come out in the same order SortElements applies to the views.
            return this.Data.Cast<ICharacterListItem>().OrderBy(item => item, new ListItemSpecificComparer()).GetEnumerator();
        }

        public override void OnElementInstantiate(IUIDataSetElementView view)
        {
            base.OnElementInstantiate(view);
            _elements.Add(view);
            UIContainer<ICharacterListItem>.InstallInChildren(view.Instance.gameObject, view.Data as ICharacterListItem);
            ICharacterListItem info = (view.Data as ICharacterListItem);
            // At first only owned single characters are active; bundles and unowned characters
            // start hidden.
            view.Instance.gameObject.SetActive(info.Character != null && (info.Character as IBackendCharacter).IsInInventory);

            // Once as many views are collected as there are data items, they are sorted into
            // hierarchy order. Data.Count() enumerates the data again on every call.
            if(Data.Count() == _elements.Count)
                SortElements();
        }

        /// <summary>
        /// Hides a bundle only when both of its characters are owned; otherwise the view's active
        /// state is left as it is.
        /// </summary>
        private void HideBundleIfOwned(ICharacterListItem listItem, GameObject bundleGameObject)
        {
            if (listItem.CharactersBundle != null && 
                (listItem.CharactersBundle.FirstCharacter as IBackendCharacter).IsInInventory && 
                (listItem.CharactersBundle.SecondCharacter as IBackendCharacter).IsInInventory)
            {
                bundleGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sorts the collected views, then moves each to the last sibling in order, so the
        /// hierarchy order matches the sort. Views ranked 5, 1 and 3 end up ordered 1, 3, 5.
        /// </summary>
        public void SortElements()
        {
            _elements.Sort(new ListItemComparer());

            foreach (var el in _elements)
            {
                el.Instance.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Activates every view, then hides the bundles whose two characters are both owned.
        /// </summary>
        public void ShowAllCharacters()
        {
            SortElements();
            foreach (var el in _elements)
            {

                el.Instance.gameObject.SetActive(true);
                HideBundleIfOwned(el.Data as ICharacterListItem, el.Instance.gameObject);
            }
        }

        /// <summary>
        /// A single character is shown when its class id matches. A bundle is shown when either
        /// character matches, but is still hidden when both are owned. Items with neither a
        /// character nor a bundle keep their current state.
        /// </summary>
        public void ShowFiltredByClass(string classId)
        {
            SortElements();
            foreach (var el in _elements)
            {
                ICharacterListItem item = (el.Data as ICharacterListItem);
                if (item.Character != null)
                {
                    el.Instance.gameObject.SetActive(item.Character.StaticInfo.Class.Id == classId);
                }
                else if (item.CharactersBundle != null)
                {
                    el.Instance.gameObject.SetActive(item.CharactersBundle.FirstCharacter.StaticInfo.Class.Id == classId ||
                        item.CharactersBundle.SecondCharacter.StaticInfo.Class.Id == classId);
                    HideBundleIfOwned(item, el.Instance.gameObject);
                }
            }
        }

        /// <summary>
        /// Only owned single characters are shown; bundles are always hidden by this filter.
        /// </summary>
        public void ShowInInventroyCharacters()
        {
            SortElements();
            foreach(var el in _elements)
            {
                ICharacterListItem item = (el.Data as ICharacterListItem);
                el.Instance.gameObject.SetActive(item.Character != null && (item.Character as IBackendCharacter).IsInInventory);
            }
        }

        List<IUIDataSetElementView> _elements = new List<IUIDataSetElementView>();

        /// <summary>
        /// Sorts at most once per batch: the loop stops at the first changed item that is a
        /// characters-group currency. Items that are not currencies are skipped.
        /// </summary>
        private void OnInventoryChanged(IBackendInventoryChanges changes)
        {
            if (null == _backend)
                return;

            foreach (var change in changes)
            {
                var affectedCurrency = _backend.Data.Currencies.GetValueSafely(change.CatalogItem.Id);

                if (affectedCurrency == null)
                    continue;

                if (affectedCurrency.Group == ConstantsCurrencies.Group.characters)
                {
                    SortElements();
                    break;
                }
            }
        }

        /// <summary>
        /// Subscribes here; OnDestroy removes the handler.
        /// </summary>
        void Start()
        {
            _backend = Singleton<BackendManager>.Instance;
            _inventroy = _backend != null ? Singleton<BackendManager>.Instance.Data.Inventory : null;

            if (_inventroy != null)
            {
                _inventroy.InventoryChanged += OnInventoryChanged;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_inventroy != null)
            {
                _inventroy.InventoryChanged -= OnInventoryChanged;
            }
        }
    }

    /// <summary>
    /// Orders views by category index, lower first, with ties broken by item Id.
    /// </summary>
    public class ListItemComparer : IComparer<IUIDataSetElementView>
    {
        private const int OWNED_CHARACTERS_SORTING_INDEX = 1;
        private const int PLAYREAL_REWARD_CHARACTERS_SORTING_INDEX = 2;
        private const int BUNDLES_SORTING_INDEX = 3;
        private const int DLC_CHARACTERS_SORTING_INDEX = 4;
        private const int LOCKED_CHARACTERS_SORTING_INDEX = 5;

        /// <summary>
        /// A null item sorts before any item. Example: an owned character (1) comes before a bundle
        /// (3), and two locked characters (both 5) are ordered by Id.
        /// </summary>
        public static int CompareStatic(ICharacterListItem xData, ICharacterListItem yData)
        {
            if (xData == null && yData == null)
            {
                return 0;
            }

            if (xData == null)
            {
                return -1;
            }

            if (yData == null)
            {
                return 1;
            }

            int xType = DefineListItemsSortIndex(xData);
            int yType = DefineListItemsSortIndex(yData);

            return xType == yType ?
                xData.Id.CompareTo(yData.Id) :
                xType.CompareTo(yType);
        }

        public int Compare(IUIDataSetElementView x, IUIDataSetElementView y)
        {
            return CompareStatic(x.Data as ICharacterListItem, y.Data as ICharacterListItem);
        }

        /// <summary>
        /// The bundle check comes first, so an item carrying a bundle is always ranked as a bundle.
        /// </summary>
        private static int DefineListItemsSortIndex(ICharacterListItem listItem)
        {
            if (listItem.CharactersBundle != null)
            {
                return BUNDLES_SORTING_INDEX;
            }

            return DefineCharactersSortIndex(listItem.Character as IBackendCharacter);
        }

        /// <summary>
        /// The order of checks decides overlaps: an owned paid character ranks 1, not 4, and an
        /// unowned character that is both a play reward and paid ranks 2.
        /// </summary>
        private static int DefineCharactersSortIndex(IBackendCharacter character)
        {
            IBuyable cachedBuyable = character;

            if (cachedBuyable.GetBuyState().Status == TradeStatus.Done)
            {
                return OWNED_CHARACTERS_SORTING_INDEX;
            }
            if (character.StaticInfo.IsPlayRealReward)
            {
                return PLAYREAL_REWARD_CHARACTERS_SORTING_INDEX;
            }
            if (character.StaticInfo.IsPaid)
            {
                return DLC_CHARACTERS_SORTING_INDEX;
            }

            return LOCKED_CHARACTERS_SORTING_INDEX;
        }
    }

    /// <summary>
    /// Applies the same ordering to list items directly; GetEnumerator uses it.
    /// </summary>
    public class ListItemSpecificComparer : IComparer<ICharacterListItem>
    {
        public int Compare(ICharacterListItem x, ICharacterListItem y)
        {
            return ListItemComparer.CompareStatic(x, y);
        }
    }
}
