using System.Collections.Generic;

namespace FenvaLin.ResourcesManagement
{
    /// <summary>
    /// Spreadsheets read during the loading, kept in memory by label until they are cleared
    /// </summary>
    public static class DownloadedSpreadsheetData
    {
        private static readonly Dictionary<string, object> spreadsheets = new Dictionary<string, object>();

        /// <summary>
        /// Keeps a spreadsheet under its label (replaces a previous one)
        /// </summary>
        public static void SaveSpreadsheet(string label, object spreadsheet)
        {
            spreadsheets[label] = spreadsheet;
        }

        /// <summary>
        /// Gets the spreadsheet kept under a label, null when there is none
        /// </summary>
        public static object LoadSpreadsheet(string label)
        {
            object spreadsheet;
            return label != null && spreadsheets.TryGetValue(label, out spreadsheet) ? spreadsheet : null;
        }

        /// <summary>
        /// Forgets all kept spreadsheets
        /// </summary>
        public static void ClearData()
        {
            spreadsheets.Clear();
        }
    }
}
