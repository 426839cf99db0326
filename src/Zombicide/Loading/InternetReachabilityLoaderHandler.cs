/*
 * Completes as soon as it runs. Its part in loading is the internet-reachability progress part it
 * reports, and Dispose resets IsDone so that the next run completes again.
 */
using System;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Progress;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class InternetReachabilityLoaderHandler : LoaderHandler, IDisposable
	{
		[Inject]
		private InternetConnection internetConnection;

		protected override LoaderProgressPartInformation LoaderProgressPartGetInformation()
		{
			return ConstantsLoading.PART_04_INTERNETREACHABILITY;
		}

		public void Dispose()
		{
			IsDone = false;
		}

		protected override void Execution()
		{
			Done();
		}
	}
}
