/*
 * Counts the installed chapter's passed missions and formats that count with the total mission
 * count into the text, as two arguments.
 */
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Chapters;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterCompletedMissionsCount : UITextView<IBackendChapter>
    {
        public override void Refresh()
        {  
            if (Data == null)
            {
                return;
            }
            
            if (UIText != null)
            {
                var max = Data.Missions.Count;
                int count = 0;

                var missions = Data.Missions;

                foreach (var mission in missions)
                {
                    if (mission.IsMissionPassed)
                    {
                        count++;
                    }
                }

                // For example, three missions with the first two passed are formatted as (2, 3).
                // The count is always between zero and max.
                UIText.Format(count, max);
            }
        }
    }
}
