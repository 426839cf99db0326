/*
 * Holds two shared colors as mutable static fields, one for regular and one for special zombie
 * selections.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public static class BoardGameZombieSelectionConstants
    {
        #region Static Fields
    
        public static Color REGULAR_SELECTION_COLOR = new Color32(255, 0, 0, 1);
        public static Color SPECIAL_SELECTION_COLOR = new Color32(208, 0, 171, 1);

        #endregion
    }
}
