/*
 * UI state for one scavenge difficulty option: selected, locked, and the building level it
 * requires.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.UI.Scavenge
{
    public struct UIScavengeDifficultyData
    {
        public ConstantsDifficulties.Difficulty Difficulty;
        public bool IsLocked;
        public bool IsSelected;
        public int RequiredBuildingLevel;
    }
}
