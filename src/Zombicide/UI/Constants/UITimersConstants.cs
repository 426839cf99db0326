/*
 * Formats a duration in seconds as a timer label. Durations longer than one day show days and,
 * when hours are nonzero, hours, each followed by a localized letter; shorter ones show hours,
 * minutes and seconds.
 */
using System;

namespace Selrolor.Zombicide.UI.Constants
{
	public static class UITimersConstants
	{
		private const int ONE_DAY_IN_SECONDS = 86400;

		private const string LOC_ID_FOR_DAY_LETTER = "lo_sh_msg_day_letter";

		private const string LOC_ID_FOR_HOUR_LETTER = "lo_sh_msg_hour_letter";

		public static string GetTimerFormat(int duration)
		{
			TimeSpan span = TimeSpan.FromSeconds(duration);
			if (duration > 86400)
			{
				return string.Format("{0}{1} {2:D2}{3}", new object[]
				{
					span.Days,
					Selrolor.Zombicide.Localization.LocalizationManager.Localize("lo_sh_msg_day_letter", null),
					(span.Hours > 0) ? span.Hours.ToString() : string.Empty,
					(span.Hours > 0) ? Selrolor.Zombicide.Localization.LocalizationManager.Localize("lo_sh_msg_hour_letter", null) : string.Empty
				});
			}
			// For example, 3725 seconds gives 01:02:05.
			return string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
		}
	}
}
