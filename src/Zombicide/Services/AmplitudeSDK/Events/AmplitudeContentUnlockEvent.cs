/*
 * Logs which content was unlocked and why, mapping the reason enum to a lowercase string.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeContentUnlockEvent
    {
        public string ContentId;
        public AmplitudeContentUnlockReason UnlockReason;

        public void LogEvent()
        {
            string reason;
            switch (UnlockReason)
            {
                case AmplitudeContentUnlockReason.Bought:
                    reason = "bought";
                    break;

                case AmplitudeContentUnlockReason.BoughtInBundle:
                    reason = "bought_in_bundle";
                    break;

                case AmplitudeContentUnlockReason.MissionReward:
                    reason = "mission_reward";
                    break;

                case AmplitudeContentUnlockReason.PlayrealReward:
                    reason = "playreal_reward";
                    break;

                // Any reason other than the four named cases, including undefined enum values, is
                // reported as cheat.
                default:
                    reason = "cheat";
                    break;
            }

            var eventProperties = new Dictionary<string, object>
            {
                { "content_id", ContentId ?? ConstantsAmplitude.NOT_APPLICABLE_VALUE },
                { "unlock_reason", reason }
            };
            AmplitudeManager.LogEvent(ConstantsAmplitude.EVENT_CONTENT_UNLOCK, eventProperties);
        }
    }
}
