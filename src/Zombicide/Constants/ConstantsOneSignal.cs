/*
 * Push notification settings: the app id, a REST URI template whose {0} takes the notification id
 * to delete, two send-after thresholds both set to 1, and a storage file name.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsOneSignal
	{
		public const string APP_ID = @"YOUR_ONESIGNAL_APP_ID";
		public const string REST_DELETE_NOTIFICATION_URI = @"https://onesignal.com/api/v1/notifications/{0}?app_id=YOUR_ONESIGNAL_APP_ID";

		public const double NOTIFICATIONS_ADDING_SEND_AFTER_THRESHOLD = 1D;
		public const double NOTIFICATIONS_REMOVING_SEND_AFTER_THRESHOLD = 1D;

		public const string STORAGE_FILE = @"OneSignal";
	}
}
