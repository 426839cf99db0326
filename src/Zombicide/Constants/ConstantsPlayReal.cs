/*
 * Resource path for network parameters and storage paths for saved PlayReal values.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsPlayReal
	{
		public const string NETWORK_PARAMETERS_RESOURECE_PATH = "PlayReal/NetworkParametersProd";

		public const string ES2_FILE = "PlayReal";
		/// <summary>
		/// The tag paths are this prefix plus a tag name: "PlayReal?tag=" with "login_name" gives
		/// ES2_LOGIN_NAME_PATH, and with "user_id" gives ES2_USER_ID_PATH.
		/// </summary>
		public const string ES2_TAGS_PATHS = "PlayReal?tag=";
		public const string ES2_LOGIN_NAME_PATH = "PlayReal?tag=login_name";
		public const string ES2_USER_ID_PATH = "PlayReal?tag=user_id";
		
		public const string SDK_VERSION = "2.0.1";
	}
}
