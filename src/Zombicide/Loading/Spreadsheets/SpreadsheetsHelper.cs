/*
 * Reads downloaded spreadsheet data as sequences of string-keyed dictionaries and finds one row by
 * its "label" column. LoadDictionariesSpreadsheet throws when the name is empty, when nothing is
 * found, or when the stored data is not a List<object>. LoadDictionariesSpreadsheetSafely turns
 * any such exception into a logged error and a null result. GetEntry searches rows in order and
 * throws instead of returning null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenvaLin.ResourcesManagement;
using UnityEngine;

namespace Selrolor.Zombicide.Loading.Spreadsheets
{
    /// <summary>
    /// Spreadsheets helper functions
    /// </summary>
    public static class SpreadsheetsHelper
    {
        #region Constants
        private const string KEY_NAME_FOR_ENTRY_LABEL = "label";
        #endregion

        #region Methods

        /// <summary>
        /// Retrieves spreadsheet entry which contains value for extra column with a specified label
        /// </summary>
        /// <param name="entries"></param>
        /// <param name="label"></param>
        /// <returns></returns>
        public static IDictionary<string, object> GetEntry(IEnumerable<IDictionary<string, object>> entries, string label)
        {
            if (entries == null)
            {
                throw new ArgumentNullException("entries");
            }

            if (string.IsNullOrEmpty(label))
            {
                // The reported parameter name is the label column key, not the argument's name.
                throw new ArgumentNullException(KEY_NAME_FOR_ENTRY_LABEL);
            }

            // Rows that are null, have no "label" key, or hold a non-string label never match. The
            // comparison is ordinal and case-sensitive, so "Hero" does not match "hero". When
            // labels repeat, the first matching row wins.
            var entry = entries.FirstOrDefault(e =>
            {
                if (e == null)
                {
                    return false;
                }

                object value;
                if (!e.TryGetValue(KEY_NAME_FOR_ENTRY_LABEL, out value))
                {
                    return false;
                }

                var label2 = value as string;
                return string.Equals(label, label2, StringComparison.Ordinal);
            });

            // A missing label becomes an exception, so a successful call always returns a non-null
            // row.
            if (entry == null)
            {
                throw new InvalidOperationException(string.Format("Spreadsheet entry {{{0}}} is not found", label));
            }

            return entry;
        }
        
        /// <summary>
        /// Load downloaded spreadsheet as entries
        /// </summary>
        /// <param name="name"></param>
        public static IEnumerable<IDictionary<string, object>> LoadDictionariesSpreadsheet(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // The as-cast makes any result other than a List<object> count as "not found", the
            // same as a missing spreadsheet.
            var result = DownloadedSpreadsheetData.LoadSpreadsheet(name) as List<object>;
            if (result == null)
            {
                throw new InvalidOperationException(string.Format("Spreadsheet {{{0}}} is not found", name));
            }

            try
            {
                return result.Cast<IDictionary<string, object>>();
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(string.Format("Spreadsheet {{{0}}} content has invalid format", name), e);
            }
        }
        
        /// <summary>
        /// Load downloaded spreadsheet as entries safely
        /// </summary>
        /// <param name="name"></param>
        public static IEnumerable<IDictionary<string, object>> LoadDictionariesSpreadsheetSafely(string name)
        {
            // Every exception thrown by the call, including the argument and not-found errors, is
            // logged and becomes null, so callers must check the result.
            try
            {
                return LoadDictionariesSpreadsheet(name);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("[Spreadsheet] Failed to load spreadsheet {{{0}}} with Error = {1}", name, e));
                return null;
            }
        }

        #endregion
    }
}
