/*
 * Base for handlers whose work is an ITrackableInitializable, reporting that object's
 * InitializationProgress as automatic progress. A subclass calls
 * LoaderProgressPartConfigureTrackingInitialization with the object and, optionally, the promise
 * whose end should stop tracking.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public abstract class GenericTrackableInitializableLoaderHandler : LoaderHandler, IDisposable
	{
		private ITrackableInitializable trackingInitializable;

		public virtual void Dispose()
		{
			IsDone = false;
			LoaderProgressPartStopTrackingProgress();
			trackingInitializable = null;
		}

		protected override float LoaderProgressPartGetAutoTrackingProgress()
		{
			// Reports 1 once done, the object's own progress while running, and 0 before anything
			// is configured or after Dispose.
			return IsDone ? 1f : trackingInitializable != null ? trackingInitializable.InitializationProgress : 0f;
		}

		protected void LoaderProgressPartConfigureTrackingInitialization(ITrackableInitializable trackingInitializable, IPromise initializationPromise = null)
		{
			this.trackingInitializable = trackingInitializable;
			if (initializationPromise != null)
			{
				LoaderProgressPartAutoStopTrackingProgressOn(initializationPromise);
			}
		}
	}
}
