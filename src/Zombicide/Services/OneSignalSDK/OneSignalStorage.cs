/*
 * Keeps the list of scheduled notifications in PlayerPrefs as a JSON array. Initialize reloads the
 * list from the stored string, and each addition or removal rewrites the whole array.
 * GetNotifications returns a copy, so callers may remove entries while iterating it.
 */
using System.Collections.Generic;
using System.Linq;
using RSG;
using UnityEngine;
using Json = OneSignalPush.MiniJSON.Json;

namespace Selrolor.Zombicide.Services.OneSignalSDK
{
    // Kept on the device so that the notifications can be unregistered later
    public class OneSignalStorage
    {
        private const string PLAYER_PREFS_KEY = "Selrolor.OneSignal.Notifications";

        #region Fields

        private readonly List<OneSignalNotification> notifications = new List<OneSignalNotification>();

        #endregion

        #region Public API

        public IPromise Initialize()
        {
            notifications.Clear();
            // A missing key reads as an empty array; data that is not a list leaves the list
            // empty, and entries for which FromDictionary returns null are dropped.
            var stored = Json.Deserialize(PlayerPrefs.GetString(PLAYER_PREFS_KEY, "[]")) as IList<object>;
            if (stored != null)
            {
                notifications.AddRange(stored.Select(item => OneSignalNotification.FromDictionary(item as IDictionary<string, object>)).Where(item => item != null));
            }
            return Promise.Resolved();
        }

        public IEnumerable<OneSignalNotification> GetNotifications()
        {
            return notifications.ToArray();
        }

        public void SaveNotification(OneSignalNotification notification)
        {
            notifications.Add(notification);
            Save();
        }

        public void RemoveNotificationByNotificationId(string notificationId)
        {
            // Removes every entry with that id, and saves only when something was removed.
            if (notifications.RemoveAll(notification => string.Equals(notification.NotificationId, notificationId, System.StringComparison.Ordinal)) > 0)
            {
                Save();
            }
        }

        #endregion

        private void Save()
        {
            PlayerPrefs.SetString(PLAYER_PREFS_KEY, Json.Serialize(notifications.Select(notification => notification.ToDictionary()).ToList()));
            // Writes to disk at once instead of waiting for the application to quit.
            PlayerPrefs.Save();
        }
    }
}
