/*
 * Opens a support web page and logs an analytics event that records the last exception message
 * held by the injected restarter, or a fixed fallback when there is none. The private helpers
 * build a mailto URI with an empty recipient. Its subject and body carry the account id, app
 * version, device, operating system and last exception. Each missing value gets a placeholder, so
 * the text never holds null.
 */
using Selrolor.Zombicide.Authentication;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.Types;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Support
{
	public class SupportSendEmailAction : BasicAction
	{
		[Inject] private AuthenticationLogin login;
		[Inject] private ProjectRestarter projectRestarter;

		private const string UNKNOWN_ERROR_MESSAGE = "Unknown error";

		private string EscapeURLAndPlus(string url)
		{
			// EscapeURL form-encodes spaces as '+', which mail clients would show literally in a
			// mailto subject or body, so they become %20.
			return WWW.EscapeURL(url).Replace("+", "%20");
		}

		private string GetEmailUri()
		{
			string uri = string.Format(
				"mailto:{0}?subject={1}&body={2}",
				string.Empty,
				EscapeURLAndPlus(GetEmailSubject()),
				EscapeURLAndPlus(GetEmailBody())
			);

			return uri;
		}

		private string GetEmailSubject()
		{
			var subject = string.Format("[{0}] I have an issue with my game", GetUserDetailsId());
			return subject;
		}

		private string GetEmailBody()
		{
			string body = string.Format(
				"Please add description here" +
				"\n\n----------------------------------------" +
				"\nID: {0}" +
				"\nVERSION: {1}" +
				"\nDEVICE: {2}" +
				"\nOS: {3}" +
				"\nERROR: {4}",
				GetUserDetailsId(),
				GetUserDetailsVersion(),
				GetUserDetailsDevice(),
				GetUserDetailsOS(),
				GetUserDetailsException()
			);

			return body;
		}

		private string GetUserDetailsDevice()
		{
            string device = string.Format(
                "{0} ({1})",
                DeltaDNA.ClientInfo.DeviceName,
                DeltaDNA.ClientInfo.DeviceModel
            );

            return device;
        }

		private object GetUserDetailsException()
		{
			object exception = projectRestarter != null ? projectRestarter.LastExecption : null;
			// The body prints "NO" when no exception was recorded or the restarter was not
			// injected.
			exception = exception ?? "NO";

			return exception;
		}

		private string GetLastErrorMessage()
		{
			if (projectRestarter != null &&
				projectRestarter.LastExecption != null)
			{
				return projectRestarter.LastExecption.Message;
			}

			return UNKNOWN_ERROR_MESSAGE;
		}

		private string GetUserDetailsId()
		{
			string id = (login != null) ? login.AccountId : null;
			// A null or empty account id, for example before login, becomes "UNDEFINED".
			id = string.IsNullOrEmpty(id) ? "UNDEFINED" : id;

            return id;
		}

		private string GetUserDetailsOS()
		{
            string os = string.Format(
                "{0} {1}",
                DeltaDNA.ClientInfo.OperatingSystem,
                DeltaDNA.ClientInfo.OperatingSystemVersion
            );

            return os;
        }


        private string GetUserDetailsVersion()
		{
			return Application.version;
		}

		protected override void Execution()
		{
			Application.OpenURL(
				"https://support.example/a/zombicide"
			);

			var actionEvent = new AmplitudeCustomerSupportDisplayedEvent();
			// Falls back to "Unknown error" when no exception is stored, yet the event is still
			// flagged as an error.
			actionEvent.ErrorMessage = GetLastErrorMessage();
			actionEvent.IsError = true;
			actionEvent.LogEvent();
		}
	}
}
