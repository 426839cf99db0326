/*
 * Sets Unity's global Time.timeScale to one serialized value on execution and another on disposal,
 * each from 0 to 1 and 1 by default; 0 stops time-scaled updates.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Loading {
	public class TimeScaleLoaderHandler : LoaderHandler, IDisposable {

		#region Inspector

		[UnityEngine.SerializeField, Range(0, 1)]
		private float disposingTimeScale = 1;

		[UnityEngine.SerializeField, Range(0, 1)]
		private float executingTimeScale = 1;

		#endregion



		#region Methods

		public void Dispose() {

			IsDone = false;

			Time.timeScale = disposingTimeScale;
		}

		protected override void Execution() {

			Time.timeScale = executingTimeScale;

			Done();
		}

		#endregion

	}
}
