
/*
 * String constants for the analytics integration: an API key, a storage file and nested key, the
 * key names for persisted player statistics and running totals, the event names, header field
 * names, and two sentinel texts.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsAmplitude
	{
		public const string API_KEY = @"YOUR_AMPLITUDE_API_KEY";


		/// <summary>
		/// Names of the storage file and of the nested key used with it for analytics values.
		/// </summary>
		public const string STORAGE_FILE = @"Amplitude";
		public const string STORAGE_NESTED_STORAGE_KEY = @"amplitude";
		
		/// <summary>
		/// Keys for persisted statistics; changing any of these strings changes the key looked up,
		/// so values saved under the old text are no longer found.
		/// </summary>
		public const string STORAGE_KEY_FOR_FIRST_EVENT_TIME = @"first_event_time";
		public const string STORAGE_KEY_FOR_STAT_ECO_CURRENCYSOFT_FOOD_COUNT = @"stat_eco_currencysoft_food_count";
		public const string STORAGE_KEY_FOR_STAT_ECO_MICROTRANSACTION_COUNT_LTD = @"stat_eco_microtransaction_count_ltd";
		public const string STORAGE_KEY_FOR_STAT_GAMES_PLAYED = @"stat_games_played";
		public const string STORAGE_KEY_FOR_STAT_GAMES_WON = @"stat_games_won";
		public const string STORAGE_KEY_FOR_STAT_GAMES_LOST = @"stat_games_lost";
		public const string STORAGE_KEY_FOR_STAT_LAST_MAP_PLAYED = @"stat_last_map_played";
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_HQ_LEVEL = @"stat_progress_hq_level";
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_PLAYER_LEVEL = @"stat_progress_player_level";
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_PLAYER_XP = @"stat_progress_player_xp";
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_SURVIVOR_BEST_LEVEL = @"stat_progress_survivor_best_level";
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_SURVIVOR_PROMOTE_COUNT = @"stat_progress_survivor_promote_count";
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_SURVIVOR_UPGRADE_COUNT = @"stat_progress_survivor_upgrade_count";
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_SURVIVORS_COUNT = @"stat_progress_survivors_count";
		/// <summary>
		/// Here the key text does not follow the constant's name, so search by the string value
		/// when tracing where it is read or written.
		/// </summary>
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_DLC_CHARACTERS_LIST = @"dlc_owned";
		public const string STORAGE_KEY_FOR_STAT_PROGRESS_WEAPON_UPGRADE_COUNT = @"stat_progress_weapon_upgrade_count";

		/// <summary>
		/// Key texts for the totals of food earned and food spent.
		/// </summary>
		public const string STORAGE_KEY_FOR_FOOD_EARNED = @"food_earnt_ltd";
		public const string STORAGE_KEY_FOR_FOOD_SPENT = @"food_spent_ltd";

		/// <summary>
		/// Keys for time totals, overall and gameplay-only, each split into a running total and a
		/// current-session value.
		/// </summary>
		public const string STORAGE_KEY_FOR_TIME = @"time_ltd";
		public const string STORAGE_KEY_FOR_TIME_CURRENT_SESSION = @"time_current_session";
		public const string STORAGE_KEY_FOR_TIME_GAMEPLAY = @"time_gameplay_ltd";
		public const string STORAGE_KEY_FOR_TIME_GAMEPLAY_CURRENT_SESSION = @"time_gameplay_current_session";
		/// <summary>
		/// Keys for the Nordadex session id and for the payer flag.
		/// </summary>
		public const string STORAGE_KEY_FOR_NORDADEX_SESSION_ID = @"nordadex_session_id";
		public const string STORAGE_KEY_FOR_IS_PAYER = @"is_payer";


		/// <summary>
		/// Event names, written in upper case unlike the lower-case storage keys above.
		/// </summary>
		public const string EVENT_APP_BOOT = @"APP_BOOT";
		public const string EVENT_DEBUG = @"DEBUG";
		public const string EVENT_MATCH_START = @"MATCH_START";
		public const string EVENT_MATCH_STOP = @"MATCH_STOP";
		public const string EVENT_PUSH_NOTIFICATION = @"PUSH_NOTIFICATION";
		public const string EVENT_SCREEN_DISPLAY = @"SCREEN_DISPLAY";
		public const string EVENT_SHOP_ITEMFOCUS = @"SHOP_ITEMFOCUS";
		public const string EVENT_SHOP_START = @"SHOP_START";
		public const string EVENT_SHOP_STOP = @"SHOP_STOP";
		public const string EVENT_TUTORIAL_STEP = @"TUTORIAL_STEP";
		public const string EVENT_CREATE_NORDADEX_ACCOUNT = @"CREATE_NORDADEX_ACCOUNT";
		public const string EVENT_CONNECT_NORDADEX_START = @"CONNECT_NORDADEX_START";
		public const string EVENT_CONNECT_NORDADEX_STOP = @"CONNECT_NORDADEX_STOP";
		public const string EVENT_CUSTOMER_SUPPORT_DISPLAYED = @"CUSTOMER_SUPPORT_DISPLAYED";
		public const string EVENT_CONTENT_UNLOCK = @"CONTENT_UNLOCK";

		/// <summary>
		/// Header field names carrying the playlive id and the first-party user id.
		/// </summary>
		public const string HEADER_FILED_PLAYLIVE_ID = @"playlive_id";
		public const string HEADER_FILED_FIRSTPARTY_ID = @"user_id_first_party";

		/// <summary>
		/// Sentinel texts: one for fields that do not apply, and one that spells null out as a
		/// string.
		/// </summary>
		public const string NOT_APPLICABLE_VALUE = @"not_applicable";

		public const string NULL = @"NULL";

		public const string PLUGIN_VERSION = @"2.10.0";
	}
}
