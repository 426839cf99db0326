/*
 * Stages of shop item interaction, from viewing through purchase and two kinds of purchase
 * confirmation.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public enum ShopItemFocusState
    {
        view,
        purchase,
        purchase_confirmed_user,
        purchase_confirmed_first_party
    }
}
