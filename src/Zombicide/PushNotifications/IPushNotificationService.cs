/*
 * Schedules and cancels push notifications by alias id after a delay, and forwards notification
 * opened and received events.
 */
namespace Selrolor.Zombicide.PushNotifications
{
	public interface IPushNotificationService
	{
		event OneSignal.NotificationOpened NotificationOpened;
		event OneSignal.NotificationReceived NotificationReceived;

		void RegisterNotification(string aliasId, string message, float delayDuration);
		void UnregisterNotification(string aliasId);
	}
}
