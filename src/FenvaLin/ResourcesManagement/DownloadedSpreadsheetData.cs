/*
 * Process-wide store of spreadsheet objects keyed by label. Saving a label again replaces its
 * value, loading a null or unknown label gives null, and ClearData removes all of them.
 */
using System.Collections.Generic;

namespace FenvaLin.ResourcesManagement
{
    public static class DownloadedSpreadsheetData
    {
        private static readonly Dictionary<string, object> spreadsheets = new Dictionary<string, object>();

        public static void SaveSpreadsheet(string label, object spreadsheet)
        {
            spreadsheets[label] = spreadsheet;
        }

        public static object LoadSpreadsheet(string label)
        {
            object spreadsheet;
            return label != null && spreadsheets.TryGetValue(label, out spreadsheet) ? spreadsheet : null;
        }

        public static void ClearData()
        {
            spreadsheets.Clear();
        }
    }
}
