/*
 * Backend connection settings: asset and game versions, platform and maintenance endpoints,
 * application and server identifiers, a minimum refresh duration for the connection check, and
 * sleep limits.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsPlaylive
	{
		public const int ASSET_VERSION = 1;
		public const string GAME_VERSION = @"1.0.0";

		public const string PLATFORM_URL = @"https://localhost";

		public const string APPLICATION_ID = @"00000000000000000000000000000000";

		public const string SERVER_IDENTIFIER = @"PROD";

		public const string MAINTENANCE_URL = @"https://localhost";
		
		public const float INTERNET_CONNECTION_REFRESHING_MIN_DURATION = 1f;

		/// <summary>
		/// Player email format whose {0} is filled in before the host; its host part has to stay
		/// equal to PLAYREAL_EMAIL_HOST.
		/// </summary>
		public const string PLAYREAL_EMAIL_FORMAT = @"{0}@players.example";
		public const string PLAYREAL_EMAIL_HOST = @"players.example";

		public const float APP_MAX_SLEEP_TIME_FOR_NO_ACTION = 60f;
		public const float APP_MAX_SLEEP_TIME_FOR_RECONNECTING = 150f;

		/// <summary>
		/// PlayerPrefs key paths for the account id and for the maintenance file URL.
		/// </summary>
		public const string PLAYERPREFS_ACCOUNT_ID_PATH = "Selrolor.Authentication.AccountId";
		public const string PLAYERPREFS_MAINTENANCE_FILE_URL_PATH = "Selrolor.Maintenance.Url";

		/// <summary>
		/// Label of the maintenance file and the keys for app version, maintenance flag and
		/// maintenance end time within it.
		/// </summary>
		public const string MAINTENANCE_FILE_LABEL = @"zc_maintenance";
		public const string MAINTENANCE_KEY_FOR_APP_VERSION = @"app_version";
		public const string MAINTENANCE_KEY_FOR_MAINTENANCE = @"maintenance";
		public const string MAINTENANCE_KEY_FOR_MAINTENANCE_END_TIME = @"maintenance_end_time";
	}
}
