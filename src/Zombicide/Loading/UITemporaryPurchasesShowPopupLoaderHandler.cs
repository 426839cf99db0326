/*
 * Queues a purchase popup for each available temporary purchase that has not been shown yet, in
 * order of shortest availability duration first. The check runs again whenever the purchases
 * catalog raises PropertyChanged. The step keeps listening to that event after Done, until it is
 * destroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.UI.Purchases;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class UITemporaryPurchasesShowPopupLoaderHandler : LoaderHandler
	{
		/// <summary>
		/// The set is static, so a purchase shown once is skipped by every instance for as long as
		/// the static field lives.
		/// </summary>
		private static readonly HashSet<string> showedPurchases = new HashSet<string>();
		
		[Inject]
		private BackendManager backend;
		
		private Backend.Purchases.IBackendPurchasesCatalog purchases;
		
		[SerializeField]
		private UIPurchaseShowPopupAction uiPurchaseShowPopupAction;

		private void HandleTemporaryPurchases()
		{
			// The sort key is the availability duration, shortest first, so a purchase with 1 hour
			// left queues before one with 2 days left.
			var sortedPurchases = purchases.Values.Where(purchase => purchase.Temporary).Where(purchase => purchase.GetPurchasePackStatus().IsAvaliable).Where(purchase => !showedPurchases.Contains(purchase.Id)).OrderBy(purchase => purchase.GetPurchasePackStatus().AvailabilityDuration);
			foreach (var purchase in sortedPurchases)
			{
				// The id is recorded before the popup action runs, so any later pass skips this
				// purchase.
				showedPurchases.Add(purchase.Id);
				
				uiPurchaseShowPopupAction.Data = purchase;
				uiPurchaseShowPopupAction.Enqueue = true;
				uiPurchaseShowPopupAction.Execute();
			}
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			HandleTemporaryPurchases();
		}
	
		protected override void Execution()
		{
			// When prerequisites are missing, the method returns without calling Done, leaving the
			// step unfinished.
			if (backend == null)
				return;
			
			if (!backend.IsInitialized)
				return;

			if (uiPurchaseShowPopupAction == null)
				return;
			
			purchases = backend.Data.Purchases;
			if (purchases == null)
				return;
			
			purchases.PropertyChanged += OnPropertyChanged;
			
			HandleTemporaryPurchases();
			
			Done();
		}

		private void OnDestroy()
		{
			if (purchases == null)
				return;
				
			purchases.PropertyChanged -= OnPropertyChanged;
			purchases = null;
		}
	}	
}
