using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belvinia
{
    /// <summary>
    /// The main logging class that substitutes Unity's Debug.Log().
    /// Logging can be disabled via <see cref="Settings.IsLogEnabled"/> and persisted via <see cref="Settings.IsLogPersisted"/>.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// A structure for accessing log entries
        /// </summary>
        public struct Entry
        {
            public string message;
            public string trace;
            public LogType type;
            public DateTime utcDateTime;
        }

        private static Application.LogCallback logCallback;
        private static ICollection<Entry> _persistedEntries = new List<Entry>();

        public static ICollection<Entry> PersistedEntries
        {
            // Returns the live list, not a copy. Nothing in this class removes entries, so the
            // list grows with every message logged after Init.
            get { return _persistedEntries; }
        }

        /// <summary>
        /// Initializes logging functionality of the Playlive SDK.
        /// Sets a Unity log callback Application.RegisterLogCallback().
        /// Should be called before main use of the SDK after <see cref="Settings.IsLogPersisted"/> and <see cref="Settings.IsLogEnabled"/> has been set.
        /// </summary>
        public static void Init()
        {
            // Registers only when logging and persistence are both on, so call this after setting
            // them. Changing the settings later does not register or unregister the handler.
            // Application.RegisterLogCallback receives every Unity log message, including ones not
            // sent through this class.
            if (Settings.IsLogEnabled && Settings.IsLogPersisted) {
                Application.RegisterLogCallback (_persistLog);
            }
        }

        /// <summary>
        /// Logs debug message. Works similar to string.Format().
        /// </summary>
        /// <param name="format">
        /// Log message string format.
        /// </param>
        /// <param name="args">
        /// Format arguments.
        /// </param>
        public static void Debug(string format, params object[] args)
        {
            // When logging is disabled the message never reaches Unity, so it is not persisted
            // either.
            if (Settings.IsLogEnabled)
            {
                var message = _format(format, args);
                UnityEngine.Debug.Log(message);
            }
        }

        /// <summary>
        /// Logs warning message. Works similar to string.Format().
        /// </summary>
        /// <param name="format">
        /// Log message string format.
        /// </param>
        /// <param name="args">
        /// Format arguments.
        /// </param>
        public static void Warning(string format, params object[] args)
        {
            if (Settings.IsLogEnabled)
            {
                var message = _format(format, args);
                UnityEngine.Debug.LogWarning(message);
            }
        }

        /// <summary>
        /// Logs error message. Works similar to string.Format().
        /// </summary>
        /// <param name="format">
        /// Log message string format.
        /// </param>
        /// <param name="args">
        /// Format arguments.
        /// </param>
        public static void Error(string format, params object[] args)
        {
            if (Settings.IsLogEnabled)
            {
                var message = _format(format, args);
                UnityEngine.Debug.LogError(message);
            }
        }

        static string _format(string format, params object[] args)
        {
            string message = null;
            // With no args the format string is logged as is, so braces need no escaping. With
            // args it goes through string.Format, where a literal brace must be doubled or a
            // FormatException is thrown. Example: Debug("{x}") logs {x}, but Debug("{x}", 1)
            // throws.
            if (args.Length > 0)
            {
                message = string.Format(format, args);
            }
            else
            {
                message = format;
            }
            return message;
        }

        static void _persistLog(string message, string trace, LogType type)
        {
            // Timestamp is taken when Unity delivers the message, in UTC.
            _persistedEntries.Add(new Entry()
            {
                message = message,
                trace = trace,
                type = type,
                utcDateTime = DateTime.UtcNow
            });
        }
    }
}
