/*
 * Resources image view that loads the purchase's UIImage path, or an empty path when no purchase
 * is installed.
 */
using UnityEngine;
using UnityEngine.UI;

using Selrolor.Zombicide.Backend.Purchases;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.UI.Purchases {
	public class UIPurchaseImage : UIResourcesImageView<IBackendPurchase> {

		protected override string GetImagePath() {
			return Data != null ? Data.UIImage : string.Empty;
		}
	}
}
