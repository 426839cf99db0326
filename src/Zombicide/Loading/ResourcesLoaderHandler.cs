/*
 * Resources step that builds a ResourcesInitializer from the Registry factories, serializer,
 * platform URL scheme and file store, wraps it in a BackendResourcesCatalog and initializes the
 * catalog. Only after that succeeds are both bound in the global Zenject container and the step
 * completed; a failure requests a project restart. Progress follows the catalog, and Dispose
 * unbinds both types.
 */
using RSG;
using Selrolor.Playlive.Services;
using Selrolor.Resources;
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Progress;

namespace Selrolor.Zombicide.Loading {
	public class ResourcesLoaderHandler : GenericTrackableInitializableLoaderHandler {

		protected override LoaderProgressPartInformation LoaderProgressPartGetInformation() {
			return ConstantsLoading.PART_07_RESOURCES;
		}

		public override void Dispose() {
			base.Dispose();
			Zenject.ZenjectLocator.Container.Unbind<ResourcesInitializer>();
			Zenject.ZenjectLocator.Container.Unbind<IBackendResourcesCatalog>();
		}

		protected override void Execution() {
			ResourcesInitializer ri = new ResourcesInitializer(
				Registry.FileResourceRequestFactory,
				Registry.ExternalDownloadRequestFactory,
				Registry.ProtocolSerializer,
				Registry.PlatformURL.Scheme,
				Registry.FileStore
			);

			BackendResourcesCatalog backendResourcesList = new BackendResourcesCatalog(ri);

			IPromise backendResourcesListInitializationPromise = backendResourcesList.Initialize()
				.Then
				(
					() => {
						Zenject.ZenjectLocator.Container.Bind<ResourcesInitializer>().FromInstance(ri);
						Zenject.ZenjectLocator.Container.Bind<IBackendResourcesCatalog>().FromInstance(backendResourcesList);
						Done();
					},
					ProjectRestarter.RequestRestart
				);

			// Tracking is tied to the catalog and the running initialization promise.
			LoaderProgressPartConfigureTrackingInitialization(backendResourcesList, backendResourcesListInitializationPromise);
			// Done ends the promise chain.
			backendResourcesListInitializationPromise.Done();
		}

	}
}
