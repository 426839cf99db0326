using System.Collections;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when special gacha is available. </summary>
    public sealed class UITutorialCustomTriggerSpecialGachaAvailable : UITutorialCustomTrigger
    {
        private IEnumerator Start()
        {
            while (BackendManager.Instance == null)
            {
                yield return null;
            }

            while (!BackendManager.Instance.IsInitialized)
            {
                yield return null;
            }

            // Sampled once after backend initialization; later changes in availability are not
            // tracked.
            this.IsTriggered = BackendManager.Instance.Data.Gachas.IsSpecialGachaAvailable;
        }
    }
}
