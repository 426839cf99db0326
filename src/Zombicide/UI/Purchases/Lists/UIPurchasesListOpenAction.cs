/*
 * Stores an entry point and an item id on the injected shop analytics handler, then asks the
 * windows manager to open the shop window if it is available.
 */
using Selrolor.Zombicide.Services.AmplitudeSDK.Handlers;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.Purchases.Lists
{

    /// <summary>
    /// Opens purchase panel
    /// </summary>
    public sealed class UIPurchasesListOpenAction : UIAction
    {
        [Inject]
        private AmplitudeShopEventsHandler amplitudeShopEventsHandler;

        /// <summary>
        /// Serialized so each button can set its entry point in the inspector. The property also
        /// allows setting it from code.
        /// </summary>
        [SerializeField]
        private string entryPointId;
        public string EntryPointId {
            get => entryPointId;
            set => entryPointId = value;
        }

        /// <summary>
        /// Not serialized, so it can only be set from code before the action executes.
        /// </summary>
        public string ItemId { get; set; }

        protected override void Execution() {
            var uiWindowsManager = UIWindowsManager.Instance;

            // Without a windows manager, nothing happens, not even the handler update.
            if (!uiWindowsManager) {
                return;
            }

            if (amplitudeShopEventsHandler == null) {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg(nameof(amplitudeShopEventsHandler)), this);
            }

            // The handler values are written before the window is opened. A missing handler only
            // costs the warning; the shop still opens.
            if (amplitudeShopEventsHandler != null) {
                amplitudeShopEventsHandler.EntryPointId = EntryPointId;
                amplitudeShopEventsHandler.ItemId = ItemId;
            }

            if (uiWindowsManager != null)
            {
                uiWindowsManager.OpenIfAvailable(UIWindowID.shop);
            }
        }
    }
}
