/*
 * Identifiers for the rewarded video ad and its protection key.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsUnityAds
	{
		public const string REWARD_AD_ID = "rewardedVideo";
		public const string REWARD_AD_PROTECTION_KEY_ID = "pk_win_video_ad";
	}
}
