/*
 * Reasons a match stopped, for the match stop analytics event.
 */
namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
	public enum AmplitudeMathcStopReason
	{
		ObjectiveCompleted,
		ObjectiveFailed,
		AllSurvivorsDown,
		Resign
	}
}
