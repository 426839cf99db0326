/*
 * Brings the achievements manager up during loading and takes it down on restart. Execution runs
 * one promise chain: an optional switch to offline, initialization unless the manager already
 * reports it, registration of each non-null view and initialization of each non-null handler, then
 * a switch to online unless offline mode is set. Success calls Done and any rejection requests a
 * project restart. Dispose reverses the registrations and handlers.
 */
using System;
using Selrolor.Zombicide.Achivements;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class AchivementsLoaderHandler : LoaderHandler, IDisposable
	{
		[SerializeField]
		private AchivementHandler[] handlers;

		[Inject]
		private AchivementsManager manager;

		[SerializeField]
		private bool offlineMode;

		[SerializeField]
		private AchivementView[] views;

		public void Dispose()
		{
			IsDone = false;
			for (int i = 0; i < views.Length; i++)
			{
				AchivementView view = views[i];
				if (view != null)
				{
					manager.UnrregisterAchivementsView(view);
				}
			}
			for (int i = 0; i < handlers.Length; i++)
			{
				AchivementHandler handler = handlers[i];
				if (handler != null)
				{
					handler.Dispose();
				}
			}
			// The manager itself is disposed only when this component sits in the project context;
			// under any other context it is left undisposed.
			if (ZenjectLocator.GetContext(this) == ZenjectLocator.ProjectContext)
			{
				manager.Dispose();
			}
		}

		protected override void Execution()
		{
			if (manager == null)
			{
				return;
			}
			Promise.Resolved()
				.Then(() =>
				{
					if (offlineMode)
					{
						manager.SwitchToOffline();
					}
				})
				.Then(() =>
				{
					// Skipping Initialize when the manager already reports itself initialized lets
					// the chain run again after a Dispose that left the manager alive.
					return manager.IsInitialized ? Promise.Resolved() : manager.Initialize();
				})
				.Then(() =>
				{
					for (int i = 0; i < views.Length; i++)
					{
						AchivementView view = views[i];
						if (view != null)
						{
							manager.RegisterAchivementsView(view);
						}
					}
					if (handlers.Length != 0)
					{
						for (int i = 0; i < handlers.Length; i++)
						{
							AchivementHandler handler = handlers[i];
							if (handler != null)
							{
								handler.Initialize();
							}
						}
					}
				})
				.Then(() =>
				{
					return offlineMode ? Promise.Resolved() : manager.SwitchToOnline();
				})
				.Then(Done, ProjectRestarter.RequestRestart);
		}

		/// <summary>
		/// Only a run that reached Done is undone here.
		/// </summary>
		private void OnDestroy()
		{
			if (IsDone)
			{
				Dispose();
			}
		}
	}
}
