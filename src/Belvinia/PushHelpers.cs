using System.Collections.Generic;

namespace Belvinia
{
	/// <summary>
	/// Push notification settings with helper arguments.
	/// </summary>
	public class PushSettings : Dictionary<string, string>
	{
	}

	public class PushHelpers
	{
		private const string provider_name_field = "provider_name";

		/// <summary>
		/// Converts a push notification provider enumeration value to a string
		/// supported by the Playlive Push notification service.
		/// </summary>
		/// <returns>The provider to string service compatible name.</returns>
		/// <param name="provider">Push Notification Service Provider.</param>
		public static string pushProviderToString(PushProvider provider)
		{
			// The enum member name is lower-cased, for example PushProvider.APNS becomes "apns".
			return PushProvider.GetName(typeof(PushProvider), provider).ToLower();
		}

		/// <summary>
		/// Convert a shot name presentation of push provider to more human readable format.
		/// </summary>
		/// <returns>The short name to human friendly push provider name.</returns>
		/// <param name="s">Push provider short name.</param>
		/// <exception cref="InvalidArgumentException">
		/// Unknown provider exception if the passed short name is not supported by the Playlive.
		/// </exception>
		public static string providerShortNameToHumanFriendlyName(string s)
		{
			// Case-sensitive match on the lower-case short names produced by pushProviderToString.
			// Any other input throws InvalidArgumentException.
			switch (s) {
			case "gcm":
				return "Google Cloud Messaging";
			case "adm":
				return "Amazon Device Messaging";
			case "c2dm":
				return "Android Cloud to Device Messaging";
			case "apns":
				return "Apple Push Notification Service";
			default:
				throw new InvalidArgumentException("Unsupported provider");
			}
		}

		/// <summary>
		/// Create Apple Push Notification Service Integration setting fields.
		/// </summary>
		/// <returns>Push notification PushSettings object.</returns>
		/// <param name="devtoken">APNS device token.</param>
		public static PushSettings CreateAPNSSettings(string devtoken)
		{
			// Every settings object pairs provider_name with one token key: APNS uses "devtoken",
			// while ADM and GCM use "regid".
			return new PushSettings
			{
				{ provider_name_field, pushProviderToString(PushProvider.APNS) },
				{ "devtoken", devtoken }
			};
		}

		/// <summary>
		/// Create Amazon Device Messaging Integration setting fields.
		/// </summary>
		/// <returns>Push notification PushSettings object.</returns>
		/// <param name="regid">ADM autenticated registration id.</param>
		public static PushSettings CreateADMSettings(string regid)
		{
			return new PushSettings
			{
				{ provider_name_field, pushProviderToString(PushProvider.ADM) },
				{ "regid", regid }
			};
		}

		/// <summary>
		/// Create Google Cloud Messaging Integration setting fields.
		/// </summary>
		/// <returns>Push notification PushSettings object.</returns>
		/// <param name="regid">GCM authenticated registration id.</param>
		public static PushSettings CreateGCMSettings(string regid)
		{
			return new PushSettings
			{
				{ provider_name_field, pushProviderToString(PushProvider.GCM) },
				{ "regid", regid }
			};
		}
	}
}
