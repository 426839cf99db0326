using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.IO;

namespace Selrolor.Resources
{
    /// <summary>
    /// The application's Playlive resources, by class, and whether their loading finished and succeeded. The offline build
    /// has no platform to download them from: the game's resources catalog loads them from the local entity files and
    /// fills this object.
    /// </summary>
    public class ResourcesInitializer
    {
        #region Constructors

        public ResourcesInitializer(IFileResourceRequestFactory fileResourceRequestFactory,
                                    IExternalDownloadRequestFactory externalDownloadRequestFactory,
                                    ITextProtocolSerializer protocolSerializer,
                                    string platformScheme,
                                    IFileStore fileStore)
        {
            this.FileResourceRequestFactory = fileResourceRequestFactory;
            this.ExternalDownloadRequestFactory = externalDownloadRequestFactory;
            this.ProtocolSerializer = protocolSerializer;
            this.PlatformScheme = platformScheme;
            this.FileStore = fileStore;
        }

        #endregion

        #region Properties: services

        /// <summary>
        /// Makes the requests that download File resources.
        /// </summary>
        public IFileResourceRequestFactory FileResourceRequestFactory { get; private set; }

        /// <summary>
        /// Makes the requests that download files from outside the platform.
        /// </summary>
        public IExternalDownloadRequestFactory ExternalDownloadRequestFactory { get; private set; }

        /// <summary>
        /// Reads the resources.
        /// </summary>
        public ITextProtocolSerializer ProtocolSerializer { get; private set; }

        /// <summary>
        /// Scheme of the platform's addresses ("https").
        /// </summary>
        public string PlatformScheme { get; private set; }

        /// <summary>
        /// Where downloaded files are kept.
        /// </summary>
        public IFileStore FileStore { get; private set; }

        #endregion

        #region Properties: resources

        public IList<Achievement> Achievements { get; private set; }

        public IList<Currency> Currencies { get; private set; }

        public IList<FileHandler> FileHandles { get; private set; }

        public IList<GachaConfig> GachaConfigs { get; private set; }

        public IList<IAPPackage> IAPPackages { get; private set; }

        public IList<ItemPackage> ItemPackages { get; private set; }

        public IList<Item> Items { get; private set; }

        public LeaguesConfiguration LeaguesConfig { get; private set; }

        /// <summary>
        /// Resources of the application's own types.
        /// </summary>
        public IList<CustomResource> OtherResources { get; private set; }

        public IList<PeriodicRewardConfiguration> PeriodicRewardConfigs { get; private set; }

        public IList<PromotionPackage> PromotionPackages { get; private set; }

        public IList<Setting> Settings { get; private set; }

        #endregion

        #region Properties: state

        /// <summary>
        /// Whether the loading of the resources finished.
        /// </summary>
        public bool IsFinished { get; private set; }

        /// <summary>
        /// Whether the loading of the resources succeeded.
        /// </summary>
        public bool IsSuccessful { get; private set; }

        #endregion
    }
}
