/*
 * Availability is true when the installed item count has an item. Currency counts are rewrapped as
 * IId counts so currency installs feed the same check.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardItemAvailability : UIAvailability<BackendItemCount<IId>>, IUIContainer<BackendItemCount<ICurrency>>, IUIContainer
    {
        void IUIContainer<BackendItemCount<ICurrency>>.Install(BackendItemCount<ICurrency> value)
        {
            Install(new BackendItemCount<IId>() { Item = value.Item, Count = value.Count });
        }

        protected override bool GetAvailability()
        {
            return Data.Item != null;
        }
    }
}
