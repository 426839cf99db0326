/*
 * For one pass step, finds the opening recorded at the step's index and fires the matching display
 * event. That event is no-reward, currency or weapon. The reward's data is then installed into
 * children. Finally it invokes the restore or regular show event depending on IsRestored.
 */
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Currencies;
using Selrolor.Zombicide.UI.DB;
using Selrolor.Zombicide.Types;
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.UI.Characters;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.Ingame;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassShowRewardAction : UIContainer<UIMissionPassStep>
    {
        [SerializeField]
        private BasicEvent showCurrencyReward;
        [SerializeField]
        private BasicEvent showNoReward;
        [SerializeField]
        private BasicEvent showWeaponReward;

        [SerializeField]
        private UnityEvent onRegularShow;
        [SerializeField]
        private UnityEvent onRestoreShow;
        
        protected override void OnInstall(UIMissionPassStep value)
        {
            if (Data.Mission == null) return;

            var missionPassTransactionState = Data.Mission.GetMissionPassTransactionState();
            // Slots not yet opened use the default opening value.
            var missionPassTransactionStateOpening = 
                Data.RewardIndex < missionPassTransactionState.RewardsOpenings.Count
                    ? missionPassTransactionState.RewardsOpenings[Data.RewardIndex]
                    : default;

            // This check is separate from the type branch below. A currency reward with a count of
            // 0 fires showNoReward and then also showCurrencyReward.
            if (missionPassTransactionStateOpening.Reward.Item == null || missionPassTransactionStateOpening.Reward.Count <= 0)
            {
                showNoReward.Execute();
            }
            
            if (missionPassTransactionStateOpening.Reward.Item is ICurrency)
            {
                showCurrencyReward.Execute();
                var localIpassTransactionStateOpeningReward = missionPassTransactionStateOpening.Reward.Item as ICurrency;
                
                UIContainer<ICurrency>.InstallInChildren(this, localIpassTransactionStateOpeningReward);
                // The full item-and-count pair goes to count views, currency result views, item
                // availability checks and refill effects that take BackendItemCount<IId>.
                UIContainer<BackendItemCount<IId>>.InstallInChildren(this, missionPassTransactionStateOpening.Reward);
            }
            else if (missionPassTransactionStateOpening.Reward.Item is IWeapon)
            {
                showWeaponReward.Execute();
                var localIpassTransactionStateOpeningReward = missionPassTransactionStateOpening.Reward.Item as IWeapon;
                
                UIContainer<IWeapon>.InstallInChildren(this, localIpassTransactionStateOpeningReward);
                // Level and StaticInfo are installed separately so child containers for each
                // receive their own part of the weapon.
                UIContainer<IWeaponLevel>.InstallInChildren(this, localIpassTransactionStateOpeningReward?.Level);
                UIContainer<IWeaponStaticInfo>.InstallInChildren(this, localIpassTransactionStateOpeningReward?.StaticInfo);
            }

            (Data.IsRestored ? onRestoreShow : onRegularShow).Invoke();
        }
    }
}
