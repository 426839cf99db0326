/*
 * Produces localized mission length and goal labels wrapped in a rich-text color tag, and the
 * color always reflects the mission length. LengthText localizes the length's own label, while
 * GoalText localizes the goal type's label and colors it by length. Both return an empty string
 * for enum values they do not list, so nothing is drawn instead of an uncolored label.
 */
using Selrolor.Zombicide.Localization;
using System;
using Selrolor.Zombicide.Constants;
using static Selrolor.Zombicide.Constants.ConstantsMissions;

namespace Selrolor.Zombicide.UI.Constants
{
    public class UIMissionsConstants
    {
        /// <summary>
        /// Unity rich-text markup: {0} receives a hex color and {1} the text. A small length, for
        /// example, gives "&lt;color=#46ba74&gt;" + text + "&lt;/color&gt;".
        /// </summary>
        private const string COLORIZED_TEXT_FORMAT = "<color={0}>{1}</color>";
        
        public const string RESOURCES_PATH_FOR_GOAL_TYPE_ICONS = "Graphics/GoalTypes/";

        public const string LOC_ID_FOR_LENGTH_SMALL = "lo_og_scavenge_length_short";
        public const string LOC_ID_FOR_LENGTH_MEDIUM = "lo_og_scavenge_length_medium";
        public const string LOC_ID_FOR_LENGTH_BIG = "lo_og_scavenge_length_long";

        public const string LOC_ID_FOR_GOAL_SURVIVE_TURNS = "lo_og_scavenge_goal_survive_turns";
        public const string LOC_ID_FOR_GOAL_KILL_ZOMBIES = "lo_og_scavenge_goal_kill_zombies";
        public const string LOC_ID_FOR_GOAL_COLLECT_OBJECTIVES = "lo_og_scavenge_goal_collect_objectives";
        public const string LOC_ID_FOR_GOAL_KILLING_SPREE = "lo_og_scavenge_goal_killing_spree";
		
        /// <summary>
        /// Small, medium and big lengths map to these colors in both LengthText and GoalText, so a
        /// mission's length and goal text share one color.
        /// </summary>
        public const string HEX_COLOR_FOR_LENGTH_SMALL = "#46ba74";
	    public const string HEX_COLOR_FOR_LENGTH_MEDIUM = "#b6ba46";
	    public const string HEX_COLOR_FOR_LENGTH_BIG = "#d32102";

        public static string LengthText(ConstantsMissions.Length length)
        {
            switch (length)
            {
                case ConstantsMissions.Length.big:
                    return String.Format(COLORIZED_TEXT_FORMAT, HEX_COLOR_FOR_LENGTH_BIG,
                        LocalizationManager.Localize(LOC_ID_FOR_LENGTH_BIG));
                case ConstantsMissions.Length.medium:
                    return String.Format(COLORIZED_TEXT_FORMAT, HEX_COLOR_FOR_LENGTH_MEDIUM,
                        LocalizationManager.Localize(LOC_ID_FOR_LENGTH_MEDIUM));
                case ConstantsMissions.Length.small:
                    return String.Format(COLORIZED_TEXT_FORMAT, HEX_COLOR_FOR_LENGTH_SMALL,
                        LocalizationManager.Localize(LOC_ID_FOR_LENGTH_SMALL));
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Resolves the goal's localization id first and returns empty before localizing if the
        /// goal type is unknown. An unknown length is only detected after localizing, and it also
        /// yields empty. Example: (small, kill_zombies) gives the localized kill-zombies text
        /// inside the small-length color tag.
        /// </summary>
        public static string GoalText(ConstantsMissions.Length length, ConstantsMissions.GoalType goalType)
        {
            
            string locID;
            switch (goalType)
            {
                case GoalType.survive_turns:
                    locID = LOC_ID_FOR_GOAL_SURVIVE_TURNS;
                    break;
                case GoalType.kill_zombies:
                    locID = LOC_ID_FOR_GOAL_KILL_ZOMBIES;
                    break;
                case GoalType.collect_objectives:
                    locID = LOC_ID_FOR_GOAL_COLLECT_OBJECTIVES;
                    break;
                case GoalType.killing_spree:
                    locID = LOC_ID_FOR_GOAL_KILLING_SPREE;
                    break;
                default:
                    return String.Empty;
            }

            string goalText = LocalizationManager.Localize(locID);
            switch (length)
            {
                case ConstantsMissions.Length.big:
                    return String.Format(COLORIZED_TEXT_FORMAT, HEX_COLOR_FOR_LENGTH_BIG,
                        goalText);
                case ConstantsMissions.Length.medium:
                    return String.Format(COLORIZED_TEXT_FORMAT, HEX_COLOR_FOR_LENGTH_MEDIUM,
                        goalText);
                case ConstantsMissions.Length.small:
                    return String.Format(COLORIZED_TEXT_FORMAT, HEX_COLOR_FOR_LENGTH_SMALL,
                        goalText);
                default:
                    return String.Empty;
            }
        }
    }
}
