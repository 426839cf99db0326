/*
 * Fixed colour palette for ability visuals: one set tints icons, a darker set tints bars, each in
 * the order blue, yellow, orange, red.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public static class UICharacterAbilityHelper
	{
		/// <summary>
		/// Icon tints, chosen by unlock level 0, 1, 2 and anything higher.
		/// </summary>
		public static readonly Color ICON_BLUE_COLOR = new Color32(70, 200, 255, 255);
		public static readonly Color ICON_YELLOW_COLOR = new Color32(255, 255, 0, 255);
		public static readonly Color ICON_ORANGE_COLOR = new Color32(255, 135, 0, 255);
		public static readonly Color ICON_RED_COLOR = new Color32(255, 000, 000, 255);

		/// <summary>
		/// Darker versions of the icon tints, in the same four-step order.
		/// </summary>
		public static readonly Color BAR_BLUE_COLOR = new Color32(0, 100, 147, 255);
		public static readonly Color BAR_YELLOW_COLOR = new Color32(173, 178, 000, 255);
		public static readonly Color BAR_ORANGE_COLOR = new Color32(180, 086, 000, 255);
		public static readonly Color BAR_RED_COLOR = new Color32(154, 000, 000, 255);
	}
}
