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

        /// <summary>
        /// Takes the services that the platform build downloads the resources with; offline nothing is downloaded, so
        /// they are not kept.
        /// </summary>
        public ResourcesInitializer(IFileResourceRequestFactory fileResourceRequestFactory,
                                    IExternalDownloadRequestFactory externalDownloadRequestFactory,
                                    ITextProtocolSerializer protocolSerializer,
                                    string platformScheme,
                                    IFileStore fileStore)
        {
        }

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
