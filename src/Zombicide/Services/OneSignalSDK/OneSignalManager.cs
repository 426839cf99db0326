/*
 * Schedules and cancels delayed push notifications for this device through OneSignal, and keeps a
 * local record of each pending one so it can be found again by alias. Initialize first loads the
 * local store, then starts the SDK and waits for the device's user id. Until that id arrives,
 * registering and unregistering only log and return. Registering posts a notification addressed to
 * that user id with a send time, and the id the server returns is saved with the alias, message
 * and time. Unregistering deletes pending entries on the server through the REST API and drops
 * them from the store. Received or opened notifications are dropped from the store and then passed
 * on to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Helpers;
using BestHTTP;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.PushNotifications;
using UnityEngine;
using Zenject;
using Debug = UnityEngine.Debug;
using StringComparison = System.StringComparison;
using Json = OneSignalPush.MiniJSON.Json;

namespace Selrolor.Zombicide.Services.OneSignalSDK
{
    public class OneSignalManager : IInitializable, IPushNotificationService
    {
        /// <summary>
        /// Used both to start the SDK and as the app_id query parameter of the delete request, so
        /// both must name the same app.
        /// </summary>
        private const string APP_ID = "YOUR-ONESIGNAL-APP-ID";

        #region Fields

        /// <summary>
        /// Set only when the SDK reports a non-empty user id; RegisterNotification and
        /// UnregisterNotification(string) refuse to work while it is false.
        /// </summary>
        private bool isInitialized = false;

        /// <summary>
        /// The sole entry of include_player_ids in every posted notification.
        /// </summary>
        private string userId;
        private string pushToken;

        /// <summary>
        /// Local record of posted notifications not yet delivered or deleted; duplicate checks and
        /// lookups by alias go through it.
        /// </summary>
        private readonly OneSignalStorage storage = new OneSignalStorage();

        #endregion

        #region Events

        /// <summary>
        /// Each is raised only after the matching entry has been removed from storage.
        /// </summary>
        public event OneSignal.NotificationOpened NotificationOpened;
        public event OneSignal.NotificationReceived NotificationReceived;

        #endregion

        #region IInitializable API

        public void Initialize()
        {
            Debug.Log($"[OneSignal] Initializing with AppId = {APP_ID}");

            // The SDK starts only after the storage promise resolves, so storage is ready before
            // any received or opened callback removes entries from it. On rejection the SDK is
            // never started and isInitialized stays false.
            storage.Initialize().Then(() =>
            {
                OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.VERBOSE, OneSignal.LOG_LEVEL.NONE);
                // InFocusDisplaying None stops the SDK from displaying notifications that arrive
                // while the app is in focus.
                OneSignal
                    .StartInit(APP_ID)
                    .HandleNotificationReceived(OnNotificationReceived)
                    .HandleNotificationOpened(OnNotificationOpened)
                    .InFocusDisplaying(OneSignal.OSInFocusDisplayOption.None)
                    .EndInit();

                // An empty user id leaves the manager uninitialized, so later register and
                // unregister calls only log a message.
                OneSignal.IdsAvailable((string userId, string pushToken) =>
                {
                    if (string.IsNullOrEmpty(userId))
                    {
                        Debug.LogError("[OneSignal] Initialization failed. User ID is not defined");
                    }
                    else
                    {
                        this.userId = userId;
                        this.pushToken = pushToken;
                        isInitialized = true;
                    }
                });
            }, 
            error =>
            {
                Debug.LogError($"[OneSignal] Initialization failed with Error = {error}");
            });
        }

        /// <summary>
        /// Removing the delivered entry means a later unregister of its alias no longer sends a
        /// server delete for it.
        /// </summary>
        private void OnNotificationReceived(OSNotification notification)
        {
            var payload = notification.payload;
            storage.RemoveNotificationByNotificationId(payload.notificationID);

            if (NotificationReceived != null)
                NotificationReceived(notification);
        }

        public void OnNotificationOpened(OSNotificationOpenedResult result)
        {
            var payload = result.notification.payload;
            storage.RemoveNotificationByNotificationId(payload.notificationID);

            if (NotificationOpened != null)
                NotificationOpened(result);
        }
        #endregion

        #region Public API

        /// <summary>
        /// delayDuration is in seconds from now, in UTC: 3600 at 12:00:00 gives a send time of
        /// 13:00:00. All three preconditions only log and return.
        /// </summary>
        public void RegisterNotification(string aliasId, string message, float delayDuration)
        {
            if (!isInitialized)
            {
                Debug.LogWarning("[OneSignal] Registering notification failed: object is not initialized or notifications was disabled by user");
                return;
            }
            if (string.IsNullOrEmpty(aliasId))
            {
                Debug.LogError("[OneSignal] Registering notification failed: alias Id is not defined");
                return;
            }
            if (string.IsNullOrEmpty(message))
            {
                Debug.LogError("[OneSignal] Registering notification failed: message is not defined");
                return;
            }

            DateTime sendAfter = DateTime.UtcNow.AddSeconds(delayDuration);
            // A stored entry counts as the same request when alias and message match exactly and
            // its send time is within one second. For example, 13:00:00.4 matches a new 13:00:01.2
            // (0.8 s apart) but not 13:00:01.5 (1.1 s).
            OneSignalNotification similarNotification = storage.GetNotifications()
                .FirstOrDefault(notification => string.Equals(aliasId, notification.AliasId, StringComparison.Ordinal) &&
                                                    string.Equals(message, notification.Message, StringComparison.Ordinal) &&
                                                    Math.Abs((notification.SendAfter - sendAfter).TotalSeconds) <= 1d);

            // Unregister foregn notifications positioned for same aliasId. There is no need to store this foregn notification locally
            IEnumerable<OneSignalNotification> foregnNotifications = storage.GetNotifications().Where(notification => notification != similarNotification && string.Equals(aliasId, notification.AliasId, StringComparison.Ordinal));
            // Other entries under this alias are cancelled before the duplicate check returns, so
            // the cancelling happens even when a match already exists.
            foreach (var foregnNotification in foregnNotifications)
            {
                UnregisterNotification(foregnNotification);
            }

            // Repeating the same call with under a second of drift therefore posts nothing new.
            if (similarNotification != null)
            {
                Debug.Log($"[OneSignal] Registering notification succeeded: notification alredy registered");
                return;
            }

            // The entry is saved only after the server returns an id; if the post fails, nothing
            // is stored for this request.
            Action<string> OnPostNotification = notificationId =>
            {
                storage.SaveNotification(new OneSignalNotification()
                {
                    AliasId = aliasId,
                    NotificationId = notificationId,
                    Message = message,
                    SendAfter = sendAfter,
                });
            };
            // sendAfter is UTC, hence the literal GMT+0000 suffix. The invariant culture keeps the
            // digits and separators fixed whatever the device locale is. The message is sent only
            // as English content.
            var param = new Dictionary<string, object>()
            {
                ["contents"] = new Dictionary<string, string> { { "en", message } },
                ["include_player_ids"] = new List<string> { userId },
                ["send_after"] = sendAfter.ToString("yyyy-MM-dd HH:mm:ss 'GMT+0000'", CultureInfo.InvariantCulture),
                ["priority"] = 10,
            };

            OneSignal.PostNotification(param,
                responseSuccess =>
                {
                    var notificationId = responseSuccess.GetStringSafely("id");
                    OnPostNotification(notificationId);
                },
                responseFailure =>
                {
                    Debug.LogError("[OneSignal] Registering notification failed: " + Json.Serialize(responseFailure));
                });
        }

        /// <summary>
        /// The alias check comes before the initialization check, so an empty alias logs an error
        /// even before the SDK is ready.
        /// </summary>
        public void UnregisterNotification(string aliasId)
        {
            if (string.IsNullOrEmpty(aliasId))
            {
                Debug.LogError("[OneSignal] Unregistering notification failed: alias Id is not defined");
                return;
            }
            if (!isInitialized)
            {
                Debug.LogWarning($"[OneSignal] Unregistering notification alias Id {{{aliasId}}} failed: object is not initialized or notifications was disabled by user");
                return;
            }

            // We believe that there could not be more than 1 notification for certain aliasId,
            // but just in case this API works properly with multiple notifications.
            OneSignalNotification[] notifications = storage.GetNotifications().Where(notification => string.Equals(aliasId, notification.AliasId, StringComparison.Ordinal)).ToArray();
            foreach (var notification in notifications)
            {
                UnregisterNotification(notification);
            }
        }

        /// <summary>
        /// Entries that are due now or within one second count as already sent and are only dropped
        /// locally. For example, an entry 0.5 s ahead is removed at once, while one 10 s ahead
        /// triggers a server DELETE and is removed only after that request succeeds.
        /// </summary>
        private void UnregisterNotification(OneSignalNotification notification)
        {
            if (notification == null)
                return;

            Action OnDeleteNotification = () =>
            {
                storage.RemoveNotificationByNotificationId(notification.NotificationId);
            };
            DateTime currentTime = DateTime.UtcNow;
            bool shouldImmediatelyDeleteNotification = (notification.SendAfter <= currentTime) || (Math.Abs((notification.SendAfter - currentTime).TotalSeconds) <= 1d);
            if (shouldImmediatelyDeleteNotification)
            {
                OnDeleteNotification();
            }
            else
            {
                var uri = new Uri(string.Format("https://onesignal.com/api/v1/notifications/{0}?app_id={1}", notification.NotificationId, APP_ID));

                HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Delete);
                // A 404 counts as success because the notification no longer exists on the server.
                // Any other failure, an empty or unparsable body, or success=false keeps the local
                // entry, so a later unregister tries again.
                request.Callback = (originalRequest, respons) =>
                {
                    if (respons == null)
                    {
                        Debug.LogError($"[OneSignal] Unregistering notification {notification} failed: no responce from server");
                        return;
                    }

                    if (!respons.IsSuccess)
                    {
                        if (respons.StatusCode == 404)
                        {
                            Debug.Log($"[OneSignal] Unregistering notification {notification} succeeded: notification was not found");
                        }
                        else
                        {
                            Debug.LogError($"[OneSignal] Unregistering notification {notification} failed: server responced with status code {respons.StatusCode}");
                            return;
                        }
                    }
                    else
                    {
                        string responseAsText = respons.DataAsText;
                        if (string.IsNullOrEmpty(responseAsText))
                        {
                            Debug.LogError($"[OneSignal] Unregistering notification {notification} failed: server responce is empty");
                            return;
                        }

                        try
                        {
                            IDictionary<string, object> responseDictionary = JSONUtility.DeserializeSingle(responseAsText);
                            // A missing success field reads as false.
                            bool isSucceeded = responseDictionary.GetBoolSafely("success") ?? default(bool);
                            if (!isSucceeded)
                            {
                                Debug.LogError($"[OneSignal] Unregistering notification {notification} failed: {responseAsText}");
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            Debug.LogError($"[OneSignal] Unregistering notification {notification} failed: error deserializing server responce Error = {ex}");
                            return;
                        }
                    }

                    // Reached only on a 404 or on a confirmed success.
                    OnDeleteNotification();
                };
                request.Send();
            }
        }

        #endregion
    }
}
