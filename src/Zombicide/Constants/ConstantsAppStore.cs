/*
 * Holds the store page address offered to the player for an app update.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsAppStore
	{
		public const string APP_UPDATE_URL = @"https://play.google.com/store/apps/details?id=com.example.zombicide";
	}
}
