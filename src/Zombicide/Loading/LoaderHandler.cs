/*
 * Base for one step of a loading sequence that also reports into the shared LoaderProgress.
 * Initialize registers the step's progress part, but only if the subclass supplies part
 * information with a reason. Execute then starts that part, may start a once-per-second polling
 * coroutine, and runs the subclass's Execution. The subclass calls Done when it finishes; this
 * stops polling and marks the part finished, and later Execute calls are ignored. Every progress
 * call is skipped when the stored reason or the injected LoaderProgress is missing.
 */
using Selrolor.Zombicide.Loading.Progress;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public abstract class LoaderHandler : MonoBehaviour
	{
		[Inject]
		private LoaderProgress loaderProgress;

		private object loaderProgressPartReason;

		private Coroutine LoaderProgressPartTrackingProgressCoroutine;

		protected abstract void Execution();

		public bool IsDone { get; protected set; }

		protected void Done()
		{
			IsDone = true;

			LoaderProgressPartDone();
		}

		protected virtual void Initialization()
		{
		}

		public void Execute()
		{
			if (IsDone)
				return;

			LoaderProgressPartExecute();

			Execution();
		}

		public void Initialize()
		{
			LoaderProgressPartInitialize();
			
			Initialization();
		}

		protected LoaderProgress LoaderProgress => loaderProgress;
		
		private void LoaderProgressPartDone()
		{	
			LoaderProgressPartStopTrackingProgress();
			
			if (loaderProgress == null)
				return;
	
			if (loaderProgressPartReason == null)
				return;
		
			loaderProgress.FinishPart(loaderProgressPartReason);
		}

		private void LoaderProgressPartExecute()
		{
			if (loaderProgress == null)
				return;
	
			if (loaderProgressPartReason == null)
				return;
		
			loaderProgress.StartPart(loaderProgressPartReason);
		
			if (LoaderProgressPartGetAutoTracking())
				LoaderProgressPartStartTrackingProgress();
		}

		private void LoaderProgressPartInitialize()
		{
			if (loaderProgress == null)
				return;
			
			var partInformation = LoaderProgressPartGetInformation();
			if (partInformation.Reason == null)
				return;
			
			// Time parts get a longer expected duration on slower links. A 4-second estimate
			// becomes 6 on a local network and 8 on carrier data, and stays 4 otherwise.
			if (partInformation.Parameters.Type == LoaderProgressPartType.Time)
			{
				if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
					partInformation.Parameters.Value *= 1.5f;
				else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
					partInformation.Parameters.Value *= 2f;
			}
			
			// The reason is stored only after the null check, so a handler without part
			// information never touches LoaderProgress afterwards.
			loaderProgressPartReason = partInformation.Reason;
			
			loaderProgress.AddPart(partInformation);
		}

		private System.Collections.IEnumerator LoaderProgressPartTrackingProgressRoutine()
		{
			var trackingCoroutinePause = new WaitForSecondsRealtime(1f);
			
			float progress;
			while (true)
			{
				progress = LoaderProgressPartGetAutoTrackingProgress();
				
				LoaderProgressPartSetProgress(progress);

				// The loop ends only when the polled value exceeds 1 or the coroutine is stopped.
				// The default polled value never exceeds 1, so with the default the loop runs
				// until Done stops it.
				if (progress > 1f)
					break;
				
				yield return trackingCoroutinePause;
			}

			LoaderProgressPartSetProgress(1f);

			LoaderProgressPartTrackingProgressCoroutine = null;
		}

		protected void LoaderProgressPartAutoStopTrackingProgressOn(IPromise promise)
		{
			if (promise == null)
				return;
			
			// Polling stops whether the promise resolves or rejects. The Exception overload below
			// exists so that the same method fits the rejection callback.
			promise.Then(LoaderProgressPartStopTrackingProgress, LoaderProgressPartStopTrackingProgress);
		}

		protected virtual bool LoaderProgressPartGetAutoTracking()
		{
			var partInformation = LoaderProgressPartGetInformation();
			// By default, only Count parts are polled automatically.
			return partInformation.Reason != null && partInformation.Parameters.Type == LoaderProgressPartType.Count;
		}

		/// <summary>
		/// The returned value goes straight to SetPartProgress, which for a Count part sets the
		/// current count rather than a fraction.
		/// </summary>
		protected virtual float LoaderProgressPartGetAutoTrackingProgress()
		{
			return IsDone ? 1f : 0f;
		}

		protected virtual LoaderProgressPartInformation LoaderProgressPartGetInformation()
		{
			return default;
		}
		
		protected void LoaderProgressPartSetProgress(float value)
		{
			if (loaderProgress == null)
				return;
	
			if (loaderProgressPartReason == null)
				return;
			
			loaderProgress.SetPartProgress(loaderProgressPartReason, value);
		}

		protected virtual void LoaderProgressPartStartTrackingProgress()
		{
			// Starting again first stops any running poller, so each handler has at most one.
			if (LoaderProgressPartTrackingProgressCoroutine != null)
				LoaderProgressPartStopTrackingProgress();
			
			LoaderProgressPartTrackingProgressCoroutine = StartCoroutine(LoaderProgressPartTrackingProgressRoutine());
		}

		protected virtual void LoaderProgressPartStopTrackingProgress()
		{
			if (LoaderProgressPartTrackingProgressCoroutine == null)
				return;
			
			StopCoroutine(LoaderProgressPartTrackingProgressCoroutine);
			
			LoaderProgressPartTrackingProgressCoroutine = null;
		}

		protected void LoaderProgressPartStopTrackingProgress(System.Exception e)
		{
			LoaderProgressPartStopTrackingProgress();
		}
	}
}
