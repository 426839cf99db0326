/*
 * Parses ISO 8601 date and time text into a DateTime in UTC.
 */
using System;
using System.Globalization;

namespace Selrolor.Playlive.Utils
{
    public static class Utils
    {
        #region Constants

        /// <summary>
        /// The formats accept a value with or without seconds, fraction, zone or time part. The F
        /// digits are optional, so both ":05" and ":05.25" match the fractional formats.
        /// </summary>
        private static readonly string[] ISO_DATE_TIME_FORMATS =
        {
            "yyyy-MM-dd'T'HH:mm:ssK",
            "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK",
            "yyyy-MM-dd'T'HH:mm:ss",
            "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF",
            "yyyy-MM-dd'T'HH:mmK",
            "yyyy-MM-dd'T'HH:mm",
            "yyyy-MM-dd"
        };

        #endregion

        #region Methods

        // A time without zone is taken as UTC.
        public static DateTime FromISODateTimeFormat(string value)
        {
            // Null throws ArgumentNullException. Surrounding whitespace is trimmed, a value with
            // "+02:00" comes back two hours earlier as UTC, and text matching no format throws
            // FormatException.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            DateTime result;
            if (!DateTime.TryParseExact(value.Trim(), ISO_DATE_TIME_FORMATS, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out result))
            {
                throw new FormatException(string.Format("'{0}' is not an ISO 8601 date and time.", value));
            }
            return result;
        }

        #endregion
    }
}
