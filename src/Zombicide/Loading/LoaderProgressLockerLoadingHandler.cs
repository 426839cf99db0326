/*
 * Completes at once and contributes only the locker progress part; Dispose resets IsDone for the
 * next loading run.
 */
using System;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Progress;

namespace Selrolor.Zombicide.Loading
{
	public class LoaderProgressLockerLoadingHandler : LoaderHandler, IDisposable
	{
		protected override LoaderProgressPartInformation LoaderProgressPartGetInformation()
		{
			return ConstantsLoading.PART_LOCKER;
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
