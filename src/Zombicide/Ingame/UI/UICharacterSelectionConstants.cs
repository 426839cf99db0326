/*
 * Holds three shared RGBA colors for character selection states, active, not active and selected,
 * as read-only static fields.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public static class UICharacterSelectionConstants
    {
        public static readonly Color32 CHARACTER_ACTIVE_COLOR = new Color32(0, 128, 255, 255);
        public static readonly Color32 CHARACTER_NOT_ACTIVE_COLOR = new Color32(75, 75, 75, 255);
        public static readonly Color32 CHARACTER_SELECTED_COLOR = new Color32(0, 189, 25, 255);
    }
}
