/*
 * Reports available when any immediate pass reward's item id yields "cc" from
 * BackendHelpers.GetFirstPartOfString with the "_" separator. The result plus "_" is compared to
 * "cc_"; with no mission it reports false.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardCharacterCurrencyAvailability : UIAvailability<IBackendMission>
    {
        protected override bool GetAvailability()
        {
            if (Data == null) return false;

            var immediateRewards = Data.GetMissionPassImmediateRewards();

            foreach (var immediateReward in immediateRewards)
            {
                var currencyId = (immediateReward.Item.Id);

                if (BackendHelpers.GetFirstPartOfString(currencyId, "_") + "_" == "cc_")
                {
                    return true;
                }
            }

            return false;
        }
    }
}
