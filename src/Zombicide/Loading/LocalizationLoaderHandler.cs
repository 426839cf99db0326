/*
 * Loading step that only completes at once and resets its done flag when disposed.
 */
using System;
using UnityEngine;
using Helpers;

namespace Selrolor.Zombicide.Loading {
	public class LocalizationLoaderHandler : LoaderHandler, IDisposable {

		#region Methods
		public void Dispose() {

			IsDone = false;

		}

		protected override void Execution() {

			Done();

		}

		#endregion

	}
}
