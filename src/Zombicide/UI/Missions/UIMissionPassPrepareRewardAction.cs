/*
 * For a step that has a mission, installs the step's reward rarity into child IRarity containers.
 */
using Selrolor.Zombicide.UI.DB;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassPrepareRewardAction : UIAction<UIMissionPassStep>
    {
        protected override void Execution()
        {
            if (Data.Mission == null) return;
            UIContainer<Selrolor.Zombicide.Backend.Types.IRarity>.InstallInChildren(this, Data.RarityItem.Rarity);
        }
    }
}
