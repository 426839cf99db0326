/*
 * Writes values into UI text. A UIFormatedText with a non-empty format goes through string.Format
 * with the invariant culture. Other Text components, TextMeshPro texts and format errors get the
 * values joined by spaces.
 */
using System;
using System.Globalization;
using TMPro;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public static class UITextExtensions
    {
        public const string VALUES_SEPARATOR = " ";

        public static void Format(this Text text, params object[] args)
        {
            if (text == null)
            {
                return;
            }

            var formatedText = text as UIFormatedText;
            text.text = formatedText != null && !string.IsNullOrEmpty(formatedText.format)
                ? UITextExtensions.FormatValues(formatedText.format, args)
                : UITextExtensions.JoinValues(args);
        }

        public static void Format(this TextMeshProUGUI text, params object[] args)
        {
            if (text == null)
            {
                return;
            }

            text.text = UITextExtensions.JoinValues(args);
        }

        private static string FormatValues(string format, object[] args)
        {
            try
            {
                // A null array is passed as one null value, so a format of "{0}" gives an empty
                // string.
                return string.Format(CultureInfo.InvariantCulture, format, args ?? new object[] { null });
            }
            catch (FormatException)
            {
                // A format asking for more values than given, such as "{1}" with one value,
                // throws; the error is logged and the values are joined instead.
                UnityEngine.Debug.LogWarning(string.Format("[UI] Format '{0}' does not fit its {1} values", format, args != null ? args.Length : 1));
                return UITextExtensions.JoinValues(args);
            }
        }

        private static string JoinValues(object[] args)
        {
            if (args == null)
            {
                return string.Empty;
            }

            var values = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                // For example, 3 and 1.5 join to "3 1.5", with a point as the decimal mark
                // whatever the locale.
                values[i] = Convert.ToString(args[i], CultureInfo.InvariantCulture) ?? string.Empty;
            }

            return string.Join(UITextExtensions.VALUES_SEPARATOR, values);
        }
    }
}
