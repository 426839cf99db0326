/*
 * Loading step that finishes after a configured real-time delay, which time scale does not affect.
 * With a delay of zero or less, it finishes during Execute. Dispose stops a pending wait and
 * clears IsDone so the step can run again.
 */
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.Loading
{
	public class WaitForSecondsRealtimeLoaderHandler : LoaderHandler
	{
		[SerializeField]
		private float delay;
		
		private Coroutine waitingCoroutine;

		public void Dispose()
		{
			IsDone = false;

			if (waitingCoroutine != null)
			{
				StopCoroutine(waitingCoroutine);

				waitingCoroutine = null;
			}
		}

		protected override void Execution()
		{
			waitingCoroutine = StartCoroutine(ExecutionCoroutine());
		}

		private IEnumerator ExecutionCoroutine()
		{
			if (delay > 0f)
				yield return new WaitForSecondsRealtime(delay);

			// The reference is cleared before Done, so a finished step holds no coroutine.
			waitingCoroutine = null;
			
			Done();
		}
	}
}
