/*
 * Holds the game's resources grouped by kind, together with the state of their loading. There is
 * one list for each resource type, a single leagues configuration, and two flags for completion
 * and success. None of the constructor's arguments are stored, so the object depends on no service
 * after it is built.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.IO;

namespace Selrolor.Resources
{
    // Offline, the game's resources catalog loads the resources from the local entity files and fills this object.
    public class ResourcesInitializer
    {
        #region Constructors

        // Offline nothing is downloaded, so these services are not kept.
        public ResourcesInitializer(IFileResourceRequestFactory fileResourceRequestFactory,
                                    IExternalDownloadRequestFactory externalDownloadRequestFactory,
                                    ITextProtocolSerializer protocolSerializer,
                                    string platformScheme,
                                    IFileStore fileStore)
        {
        }

        #endregion

        #region Properties: resources

        /// <summary>
        /// Every property has a private setter, so code outside this class can read these values
        /// but cannot replace them.
        /// </summary>
        public IList<Achievement> Achievements { get; private set; }

        public IList<Currency> Currencies { get; private set; }

        public IList<FileHandler> FileHandles { get; private set; }

        public IList<GachaConfig> GachaConfigs { get; private set; }

        public IList<IAPPackage> IAPPackages { get; private set; }

        public IList<ItemPackage> ItemPackages { get; private set; }

        public IList<Item> Items { get; private set; }

        /// <summary>
        /// The leagues configuration is a single object, not a list like the other resource kinds.
        /// </summary>
        public LeaguesConfiguration LeaguesConfig { get; private set; }

        public IList<CustomResource> OtherResources { get; private set; }

        public IList<PeriodicRewardConfiguration> PeriodicRewardConfigs { get; private set; }

        public IList<PromotionPackage> PromotionPackages { get; private set; }

        public IList<Setting> Settings { get; private set; }

        #endregion

        #region Properties: state

        /// <summary>
        /// Finishing and succeeding are kept as separate flags, so a finished load can be reported
        /// as not successful.
        /// </summary>
        public bool IsFinished { get; private set; }

        public bool IsSuccessful { get; private set; }

        #endregion
    }
}
