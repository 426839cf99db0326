/*
 * Formats the text with the chapter number and mission number of the mission that unlocks the row,
 * or with two empty strings when the row has no such requirement.
 */
namespace Selrolor.Zombicide.UI.Tales
{
    public sealed class UITalesCharacterListItemUnlockRequrimentTextView : UITextView<UITalesCharacterListItemData>
    {
        #region Overrides of UITextView<UITalesCharacterListItemData>

        public override void Refresh()
        {
            base.Refresh();

            // Formatting is skipped when there is no text component, after the base refresh has
            // run.
            if(UIText != null)
            {
                var requiredMission = Data != null && Data.FirstMission != null ? Data.FirstMission.StaticInfo.RequiredMission : null;

                if(requiredMission != null)
                {
                    FormatText(requiredMission.StaticInfo.ChapterNumber, requiredMission.StaticInfo.Number);
                }
                else
                {
                    FormatText(string.Empty, string.Empty);
                }
            }
        }

        #endregion


    }
}
