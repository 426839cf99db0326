/*
 * Holds the dark red color used to mark exchange costs the player cannot afford.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Constants
{
	public static class UITradingConstants
	{
		public static readonly Color FUNDS_UNAVAILABLE_COLOR = new Color32(128, 0, 0, 255);
	}
}
