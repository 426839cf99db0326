// Stand-in for the OneSignal Unity SDK (push notifications): it answers locally and sends
// nothing. IdsAvailable gives a user id made once and kept in PlayerPrefs, with no push token; PostNotification keeps
// the notification in OneSignalStandIn.Notifications and answers success with a new id.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using OneSignalPush.StandIn;
using UnityEngine;

public class OneSignal
{
    public delegate void NotificationReceived(OSNotification notification);
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void IdsAvailableCallback(string playerID, string pushToken);
    public delegate void OnPostNotificationSuccess(Dictionary<string, object> response);
    public delegate void OnPostNotificationFailure(Dictionary<string, object> response);

    public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }

    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    // no notification is received here: the handlers are never called
    public class UnityBuilder
    {
        public UnityBuilder HandleNotificationReceived(NotificationReceived handler) { return this; }

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler) { return this; }

        public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption display) { return this; }

        public void EndInit() { }
    }

    const string UserIdKey = "OneSignal.StandIn.UserId";

    /// <summary>
    /// The app id is not used and nothing is set up, where the OneSignal SDK starts its
    /// registration with the service for that app.
    /// </summary>
    public static UnityBuilder StartInit(string appId) { return new UnityBuilder(); }

    /// <summary>
    /// Does nothing, where the SDK would set how much it logs and shows.
    /// </summary>
    public static void SetLogLevel(LOG_LEVEL logLevel, LOG_LEVEL visualLevel) { }

    public static void IdsAvailable(IdsAvailableCallback callback)
    {
        var userId = PlayerPrefs.GetString(UserIdKey, "");
        if (userId.Length == 0)
        {
            userId = Guid.NewGuid().ToString();
            PlayerPrefs.SetString(UserIdKey, userId);
        }
        // The callback runs at once, inside this call, where the SDK calls it once the device is
        // registered, which can be later.
        callback?.Invoke(userId, null);
    }

    public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess onSuccess, OnPostNotificationFailure onFailure)
    {
        if (data == null || !data.ContainsKey("contents"))
        {
            onFailure?.Invoke(new Dictionary<string, object> { { "errors", new List<object> { "Notification contents must not be null" } } });
            return;
        }
        var id = Guid.NewGuid().ToString();
        OneSignalStandIn.Notifications.Add(new PostedNotification(id, data));
        // recipients is a fixed 1 here, whoever the notification names, where the service reports
        // how many devices it reached.
        onSuccess?.Invoke(new Dictionary<string, object> { { "id", id }, { "recipients", 1 } });
    }
}

public class OSNotification
{
    public OSNotificationPayload payload = new OSNotificationPayload();
}

public class OSNotificationPayload
{
    public string notificationID;
    public string title;
    public string subtitle;
    public string body;
}

public class OSNotificationOpenedResult
{
    public OSNotification notification = new OSNotification();
}

namespace OneSignalPush.StandIn
{
    public sealed class PostedNotification
    {
        public PostedNotification(string id, Dictionary<string, object> data)
        {
            Id = id;
            Data = data;
        }

        public string Id { get; private set; }
        public Dictionary<string, object> Data { get; private set; }
    }

    // stand-in only: what the game gave the SDK, for tests
    public static class OneSignalStandIn
    {
        public static List<PostedNotification> Notifications { get; } = new List<PostedNotification>();

        // OneSignal's REST API, answered in-process (BestHTTP's stand-in hands onesignal.com here)
        public static HttpResponseMessage AnswerRestApi(HttpRequestMessage request)
        {
            const string NOTIFICATIONS_PATH = "/api/v1/notifications/";
            var path = request.RequestUri.AbsolutePath;
            if (request.Method == HttpMethod.Delete && path.StartsWith(NOTIFICATIONS_PATH, StringComparison.Ordinal))
            {
                var id = path.Substring(NOTIFICATIONS_PATH.Length);
                lock (Notifications)
                {
                    if (Notifications.RemoveAll(notification => notification.Id == id) > 0)
                        return Reply(HttpStatusCode.OK, "{\"success\":true}");
                }
                return Reply(HttpStatusCode.NotFound, "{\"errors\":[\"Notification not found\"]}");
            }
            return Reply(HttpStatusCode.NotFound, "{\"errors\":[\"Not available in this build\"]}");
        }

        private static HttpResponseMessage Reply(HttpStatusCode status, string json)
        {
            return new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        }

        public static void Reset()
        {
            Notifications.Clear();
        }
    }
}
