/*
 * Gives each action type a fixed display color and looks it up, returning fully transparent
 * Color.clear for any type without an entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Constants 
{
    public static class UIActionsConstants 
    {                
        /// <summary>
        /// Covers six action types. An ActionType value with no entry here shows as invisible
        /// rather than raising an error.
        /// </summary>
        private static readonly IDictionary<ActionType, Color> ACTION_COLORS = new Dictionary<ActionType, Color>
        {
            { ActionType.Combat,   new Color32(0xBD, 0x00, 0x00, 0xFF) },
            { ActionType.Search,   new Color32(0x16, 0x8D, 0xFF, 0xFF) },
            { ActionType.Move,     new Color32(0x15, 0xA3, 0x19, 0xFF) },
            { ActionType.Basic,    new Color32(0xFC, 0xBA, 0x12, 0xFF) },
            { ActionType.Relload,  new Color32(0xEB, 0x66, 0x2D, 0xFF) },
            { ActionType.OpenDoor, new Color32(0xFF, 0x6A, 0xFF, 0xFF) }
        };

        public static Color GetActionColor(ActionType type)
        {
            Color color;
            bool hasColor = ACTION_COLORS.TryGetValue(type, out color);
            return hasColor ? color : Color.clear;
        }
    }
}
