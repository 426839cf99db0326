/*
 * Holds the store license key for in-app purchases.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsIAP
	{
		public const string IAP_GOOGLE_PLAY_LICENSE_KEY = @"YOUR_GOOGLE_PLAY_LICENSE_KEY";
	}
}
