/*
 * Keeps an in-memory, process-wide list of window IDs marked as seen. Adding and removing both
 * check membership first, so each ID appears at most once.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.UI
{
	public static class UIOneTimeWindowsManager
	{
		static List<UIWindowID> seenWindows = new List<UIWindowID>();

		public static bool WasWindowSeen(UIWindowID windowId)
		{
			return seenWindows.Contains(windowId);
		}

		public static void SetWindowAsSeen(UIWindowID windowId)
		{
			if (!WasWindowSeen(windowId))
			{
				seenWindows.Add(windowId);
			}
		}

		public static void SetWindowAsNotSeen(UIWindowID windowId)
		{
			if (WasWindowSeen(windowId))
			{
				seenWindows.Remove(windowId);
			}
		}


	}
}
