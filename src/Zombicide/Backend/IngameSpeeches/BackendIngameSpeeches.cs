/*
 * Loads, at construction, the chance of each in-game speech type from the "IngameSpeeches" entry
 * of the "db_configurations" spreadsheet. Each row's message type id is mapped to a speech type
 * through ConstantsIngameSpeeches and paired with its probability.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Spreadsheets;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.IngameSpeeches
{
    public class BackendIngameSpeeches : IBackendIngameSpeeches
    {
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_configurations";
        private const string RESOURCE_LABEL_FOR_ENTRY = "IngameSpeeches";

        private const string FIELD_KEY_FOR_MESSAGE_TYPE = "message_type";
        private const string FIELD_KEY_FOR_PROBABILITY = "probability";



        public BackendIngameSpeeches(BackendData backendData)
        {
            SpeechesProbabilities = new Dictionary<ConstantsIngameSpeeches.Type, float>();

            var spreadsheetEntries = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
            var entry = SpreadsheetsHelper.GetEntry(spreadsheetEntries, RESOURCE_LABEL_FOR_ENTRY);
            var valueList = entry.GetListSafely("value");
            // Without a value list, the probability dictionary stays empty.
            if (valueList == null)
            {
                return;
            }

            for (int i = 0; i < valueList.Count; i++)
            {
                var rowValues = valueList.GetListItemSafely<IDictionary<string, object>>(i);
                if (rowValues == null)
                {
                    continue;
                }

                var speechTypeId = rowValues.GetStringSafely(FIELD_KEY_FOR_MESSAGE_TYPE) ?? string.Empty;
                // Rows with no type id are skipped before any type lookup.
                if (string.IsNullOrEmpty(speechTypeId))
                {
                    continue;
                }
                var speechType = ConstantsIngameSpeeches.GetSpeechTypeById(speechTypeId);

                float prob =  (float) (rowValues.GetDecimalSafely(FIELD_KEY_FOR_PROBABILITY) ?? 0);
                // A missing probability is 0, and values are clamped to 0..1; for example 1.5
                // becomes 1 and -0.2 becomes 0.
                prob = Mathf.Clamp(prob, 0, 1);

                // The first row for a speech type wins, and later rows for the same type are
                // ignored instead of causing an exception.
                if (!SpeechesProbabilities.ContainsKey(speechType))
                {
                    SpeechesProbabilities.Add(speechType, prob);
                }
            }
        }

        public Dictionary<ConstantsIngameSpeeches.Type, float> SpeechesProbabilities { get; private set; }
    }
}
