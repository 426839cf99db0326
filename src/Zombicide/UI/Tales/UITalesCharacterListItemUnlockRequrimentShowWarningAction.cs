/*
 * Before showing the base warning, fills its two parameters with the chapter number and mission
 * number of the mission that unlocks the row. It uses two empty strings when there is no such
 * mission.
 */
using Selrolor.Zombicide.UI.WarningPopup;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Tales
{
    public sealed class UITalesCharacterListItemUnlockRequrimentShowWarningAction : UIWarningShowAction<UITalesCharacterListItemData>
    {
        #region Overrides of UIAction<UITalesCharacterListItemData>

        protected override void Execution()
		{
            var requiredMission = Data != null && Data.FirstMission != null ? Data.FirstMission.StaticInfo.RequiredMission : null;

            if(requiredMission != null)
            {
                SetParameters(requiredMission.StaticInfo.ChapterNumber, requiredMission.StaticInfo.Number);
            }
            else
            {
                SetParameters(string.Empty, string.Empty);
            }

            base.Execution();
		}

        #endregion
    }
}
