/*
 * Per-mission UI flags within a chapter: whether it is available and whether it is final.
 */
namespace Selrolor.Zombicide.UI.Chapters
{
    public struct UIChapterMissionData
    {
        public bool IsAvailable;
        public bool IsFinalMission;
    }
}
