/*
 * Per-chapter UI data that carries only whether the chapter is locked.
 */
namespace Selrolor.Zombicide.UI.Chapters
{
    public struct UIChapterData
    {
        public bool IsLocked;
    }
}
