/*
 * Initializes the backend manager during loading and reports its initialization progress as the
 * backend progress part. If injection left the manager null, the handler tries the Zenject
 * container holding this component. If that also yields nothing, it returns without starting
 * anything.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Progress;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class BackendLoaderHandler : GenericTrackableInitializableLoaderHandler
	{
		[Inject]
		private BackendManager backend;

		protected override LoaderProgressPartInformation LoaderProgressPartGetInformation()
		{
			return ConstantsLoading.PART_12_BACKEND;
		}

		public override void Dispose()
		{
			base.Dispose();
			if (backend != null)
			{
				backend.Dispose();
			}
		}

		protected override void Execution()
		{
			if (backend == null)
			{
				DiContainer container = ZenjectLocator.GetContainer(this);
				if (container != null)
				{
					backend = container.TryResolve<BackendManager>();
				}
			}
			if (backend == null)
			{
				return;
			}
			// Tracking is tied to the promise that Then returns, so it stops only after Done or
			// the restart request has run. The trailing Done() closes the RSG chain.
			IPromise initializationPromise = backend.Initialize().Then(Done, ProjectRestarter.RequestRestart);
			LoaderProgressPartConfigureTrackingInitialization(backend, initializationPromise);
			initializationPromise.Done();
		}
	}
}
