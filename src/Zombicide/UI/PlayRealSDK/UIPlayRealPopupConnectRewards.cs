/*
 * Popup subclass with no members, giving the connect-rewards popup its own type.
 */
using RentaBex.Common.Plugin.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealPopupConnectRewards : Popup
    {
    }
}
