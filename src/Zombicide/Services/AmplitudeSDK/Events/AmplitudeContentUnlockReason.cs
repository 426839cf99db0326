/*
 * Reasons content was unlocked, for the content unlock analytics event.
 */
namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
	public enum AmplitudeContentUnlockReason
	{
		Bought,
		BoughtInBundle,
		MissionReward,
		PlayrealReward,
		Cheat
	}
}
