/*
 * Logs push notifications to Amplitude. After Zenject injects the notification service, the
 * Install method subscribes to its received event, and OnDestroy removes that subscription.
 * Received notifications, and opened ones passed to the public OnNotificationOpened, are both
 * turned into push-notification events with the payload's title, subtitle and body.
 */
namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    using Events;
    using PushNotifications;
    using Zenject;

    public class AmplitudePushNotificationEventHandler : AmplitudeEventHandler
    {
        #region Event Handlers

        [Inject]
        private IPushNotificationService oneSignalManager;


        /// <summary>
        /// Zenject calls this inject method after filling the injected field, so the service is
        /// available here; without a service, no subscription is made.
        /// </summary>
        [Inject]
        private void Install()
        {
            if (oneSignalManager != null)
            {
                oneSignalManager.NotificationReceived += OnNotificationReceived;
            }
        }


        /// <summary>
        /// An opened notification is logged through the same path as a received one, using the
        /// notification it carries.
        /// </summary>
        public void OnNotificationOpened(OSNotificationOpenedResult result)
        {
            OnNotificationReceived(result.notification);
        }


        private void OnNotificationReceived(OSNotification notification)
        {
            OSNotificationPayload osNotificationPayload = notification.payload;
            new AmplitudePushNotificationEvent
            {
                Title = osNotificationPayload.title,
                Subttitle = osNotificationPayload.subtitle,
                Message = osNotificationPayload.body
            }.LogEvent();
        }
        #endregion


        #region UnityEvents

        private void OnDestroy()
        {
            // The same null check as in Install, so unsubscribing only happens if a subscription
            // could have been made.
            if (oneSignalManager != null)
            {
                oneSignalManager.NotificationReceived -= OnNotificationReceived;
            }
        }
        #endregion
    }
}
