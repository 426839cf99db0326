/*
 * Reports the connection as available without checking anything, and logs a warning whenever it is
 * asked. RefreshInternetAvailability returns a promise. A coroutine resolves that promise with the
 * same value after waiting out whatever part of the requested delay has not already passed in
 * unscaled time.
 */
using System.Collections;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Loading
{
	public class InternetConnection : MonoBehaviour
	{
		private bool lastCheckSucceeded;

		public InternetAvailability LastInternetAvailability
		{
			get
			{
				Debug.LogWarning("[NoPlaylive] Last Internet availability state was requested but checking Internet connection is not required");
				return InternetAvailability.Availabile;
			}
		}

		public IPromise<InternetAvailability> RefreshInternetAvailability(float delay = 0f)
		{
			var promise = new Promise<InternetAvailability>();

			StartCoroutine(RefreshInternetAvailabilityCoroutine(promise, delay));

			return promise;
		}

		private IEnumerator RefreshInternetAvailabilityCoroutine(Promise<InternetAvailability> promise, float delay)
		{
			var startTime = Time.unscaledTime;

			Debug.LogWarning("[NoPlaylive] Refreshing Internet availability executed but checking Internet connection is not required");

			var usedTime = Time.unscaledTime - startTime;

			// When no wait is needed, StartCoroutine runs this method to completion immediately,
			// so the promise is already resolved when RefreshInternetAvailability returns.
			if (delay > usedTime)
				yield return new WaitForSecondsRealtime(delay - usedTime);

			promise.Resolve(LastInternetAvailability);
		}
	}
}
