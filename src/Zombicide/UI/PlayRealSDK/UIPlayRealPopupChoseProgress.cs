/*
 * Popup exposing two text widgets, one for local progress and one for remote progress. It adds no
 * behaviour of its own to Popup.
 */
using System;
using RentaBex.Common.Plugin.Services;
using RentaBex.Common.Plugin.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealPopupChoseProgress : Popup
    {
        public UIPopupChoseProgress uiPopupChoseProgress;
        
        [Serializable]
        public class UIPopupChoseProgress
        {
            public Text LocalProgress;
            public Text RemoteProgress;
        }
    }
}
