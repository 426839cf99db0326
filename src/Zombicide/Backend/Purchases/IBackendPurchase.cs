using System;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Missions;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Backend.Purchases
{
    /// <summary>
    /// Catalog item for ingame purchases
    /// </summary>
    public interface IBackendPurchase :
        IBackendCatalogItem<IBackendPurchasesCatalog>,
        IEntity,
        IInitializable,
        IPurchasable,
        IRewardable
    {
        /// <summary>
        /// An unique item's label
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Order in the purchase list
        /// </summary>
        int Order { get; }

        /// <summary>
        /// The item is disposable, i.e. is being removed after the purchase. Otherwise, it's repeatable
        /// </summary>
        bool Disposable { get; }

        /// <summary>
        /// Available availability period for temporary packs (in db format)
        /// </summary>
        int AvailabilityDuration { get; }

        /// <summary>
        /// The package availability begin time UTC .NET
        /// </summary>
        DateTime AvailabilityBeginTime { get; }

        /// <summary>
        /// The package availability end time UTC .NET
        /// </summary>
        DateTime AvailabilityEndTime { get; }

        /// <summary>
        /// Item is avaliable only for a limited time (otherwise is available forever)
        /// </summary>
        bool Temporary { get; }

        /// <summary>
        /// Product type for IAP purchases
        /// </summary>
        ProductType ProductType { get; }

        /// <summary>
        /// Required character for the purchase
        /// </summary>
        ICharacter RequredCharacter { get; }
        
        /// <summary>
        /// The pack is avaliable after the required mission
        /// </summary>
        IBackendMission RequredMission { get; }

        /// <summary>
        /// Is the purchase offer enabled
        /// </summary>
        bool Enabled { get; }

        /// <summary>
        /// Base type of the purchase
        /// </summary>
        BackendPurchaseType Type { get; }

        /// <summary>
        /// UI layout for featured settings
        /// </summary>
        IBackendUILayoutPromopack UILayout { get; }

        /// <summary>
        /// UI image reference held as a plain string, separate from the featured UILayout settings.
        /// </summary>
        string UIImage { get; }

        /// <summary>
        /// Returns the pack's rewards as BackendItemCount&lt;ICurrency&gt; entries. Callers should
        /// be ready for an empty list.
        /// </summary>
        IList<BackendItemCount<ICurrency>> GetPurchasePackRewards();
        /// <summary>
        /// Returns a struct, so each call gives a separate copy. It pairs with Temporary and the
        /// availability begin and end times declared above.
        /// </summary>
        BackendPurchasePackStatus GetPurchasePackStatus();
    }
}
