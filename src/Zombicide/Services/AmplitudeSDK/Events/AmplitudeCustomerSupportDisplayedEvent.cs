/*
 * Logs that customer support was displayed and whether this was for an error; a null ErrorMessage
 * is sent as ConstantsAmplitude.NOT_APPLICABLE_VALUE rather than as an empty string.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeCustomerSupportDisplayedEvent
    {
        public bool IsError;
        public string ErrorMessage;

        public void LogEvent()
        {
            var eventProperties = new Dictionary<string, object>
            {
                { "is_error", IsError },
                { "error_message", ErrorMessage ?? ConstantsAmplitude.NOT_APPLICABLE_VALUE }
            };
            AmplitudeManager.LogEvent(ConstantsAmplitude.EVENT_CUSTOMER_SUPPORT_DISPLAYED, eventProperties);
        }
    }
}
