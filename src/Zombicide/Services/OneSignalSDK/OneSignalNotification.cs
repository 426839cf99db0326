/*
 * Holds one locally stored scheduled notification: the caller's alias, the server-assigned
 * notification id, the message text and the send time. FromDictionary and ToDictionary convert it
 * to and from a string-keyed dictionary under fixed keys. The send time is written with
 * ConvertToString and read back with GetDateTimeSafely.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.Services.OneSignalSDK
{
    public class OneSignalNotification : IDictConvertable
    {
        private const string FIELD_KEY_FOR_ALIAS_ID = "alias_id";
        private const string FIELD_KEY_FOR_NOTIFICATION_ID = "notification_id";
        private const string FIELD_KEY_FOR_MESSAGE = "message";
        private const string FIELD_KEY_FOR_SEND_AFTER = "send_after";

        #region Fields

        public string AliasId;
        public string NotificationId;
        public string Message;
        public DateTime SendAfter;

        #endregion

        #region Public API

        /// <summary>
        /// A null dictionary yields null. A missing send time becomes default(DateTime), which
        /// UnregisterNotification treats as already due and only removes locally.
        /// </summary>
        public static OneSignalNotification FromDictionary(IDictionary<string, object> dictionary)
        {
            if (dictionary == null)
                return null;

            var instance = new OneSignalNotification();
            instance.AliasId = dictionary.GetStringSafely(FIELD_KEY_FOR_ALIAS_ID);
            instance.NotificationId = dictionary.GetStringSafely(FIELD_KEY_FOR_NOTIFICATION_ID);
            instance.Message = dictionary.GetStringSafely(FIELD_KEY_FOR_MESSAGE);
            instance.SendAfter = dictionary.GetDateTimeSafely(FIELD_KEY_FOR_SEND_AFTER) ?? default(DateTime);

            return instance;
        }

        public IDictionary<string, object> ToDictionary()
        {
            var dictionary = new Dictionary<string, object>
            {
                { FIELD_KEY_FOR_ALIAS_ID, AliasId },
                { FIELD_KEY_FOR_NOTIFICATION_ID, NotificationId },
                { FIELD_KEY_FOR_MESSAGE, Message },
                { FIELD_KEY_FOR_SEND_AFTER, SendAfter.ConvertToString() },
            };

            return dictionary;
        }

        /// <summary>
        /// Prints the id in braces and adds the alias in parentheses when it is set, for example
        /// {abc (daily)}; the manager's log messages use this form.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(AliasId) ? $"{{{NotificationId}}}" : $"{{{NotificationId} ({AliasId})}}";
        }

        #endregion
    }
}
