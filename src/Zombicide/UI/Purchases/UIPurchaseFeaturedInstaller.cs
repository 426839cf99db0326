/*
 * From the bound catalog, picks the purchase that is featured, temporary and currently available,
 * with the shortest availability duration. It installs that purchase into the child views, or
 * installs null when none qualifies.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Purchases;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Purchases
{
	public class UIPurchaseFeaturedInstaller : UIView<IBackendPurchasesCatalog>
	{
		#region Overrides of UIView

		public override void Refresh()
		{
		    var values = Data == null ? null : Data.Values;

		    // A null catalog returns before installing anything, so the children keep whatever
		    // they held before.
		    if (Data == null)
		    {
		        return;
		    }

		    IBackendPurchase targetPurchase = null;

		    foreach(var purchase in values)
		    {
                if(purchase == null)
                {
                    continue;
                }

                if(purchase.Type == BackendPurchaseType.Featured && purchase.Temporary)		        
                {
                    if(purchase.GetPurchasePackStatus().IsAvaliable)
                    {
                        if(targetPurchase == null)
                        {
                            targetPurchase = purchase;
                        }
                        else
                        {
                            // The strict greater-than keeps the earlier entry on ties. With
                            // durations 10 then 10 the first is kept; with 10 then 5 the second
                            // wins.
                            if(targetPurchase.GetPurchasePackStatus().AvailabilityDuration > purchase.GetPurchasePackStatus().AvailabilityDuration)
                            {
                                targetPurchase = purchase;
                            }
                        }
                    }
                }
		    }

		    InstallInChildren(targetPurchase);
		}

		#endregion
	}
}
