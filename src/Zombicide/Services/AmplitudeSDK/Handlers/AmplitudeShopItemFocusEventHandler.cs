/*
 * Logs one Amplitude event per shop item focus, at purchase confirmation. Awake publishes the
 * component as Instance, and OnDestroy clears it. InitNewEvent records the product and bundle flag
 * and starts in view. SetState logs on first-party confirmation, or on user confirmation only for
 * bundles. After logging, the state returns to view but the product stays.
 */
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.Tools;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
  public class AmplitudeShopItemFocusEventHandler : AmplitudeEventHandler
  {
    public static AmplitudeShopItemFocusEventHandler Instance { get; private set; }
    private ShopItemFocusState state;
    private Product product;
    private bool isBundle;

    private void Awake()
    {
      Instance = this;
    }

    private void OnDestroy()
    {
      Instance = null;
    }

    public void InitNewEvent(Product product, bool isBundle)
    {
      this.product = product;
      this.isBundle = isBundle;
      state = ShopItemFocusState.view;
    }

    public void SetState(ShopItemFocusState state)
    {
      this.state = state;
      // First-party confirmation logs for any item, while user confirmation logs only when
      // isBundle is true.
      if(state == ShopItemFocusState.purchase_confirmed_first_party)
      {
        LogEvent();
      }
      else if(state == ShopItemFocusState.purchase_confirmed_user && isBundle)
      {
        LogEvent();
      }
    }

    public void LogEvent()
    {
      AmplitudeShopItemFocusEvent amplitudeShopItemFocusEvent = new AmplitudeShopItemFocusEvent();
      amplitudeShopItemFocusEvent.PurchaseProduct = product;
      amplitudeShopItemFocusEvent.State = state;
      amplitudeShopItemFocusEvent.LogEvent();
      // Only the state resets, so calling SetState again without InitNewEvent reports the same
      // product.
      ResetState();
    }

    private void ResetState()
    {
      state = ShopItemFocusState.view;
    }
  }
}
