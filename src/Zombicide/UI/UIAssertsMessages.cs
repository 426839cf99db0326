/*
 * Builds the text for missing-reference warnings.
 */
using UnityEngine;

using Selrolor.Zombicide.Settings;

namespace Selrolor.Zombicide.UI
{
    public static class UIAssertsMessages
    {
        public static string GetMissingReferenceMsg(string field = null)
        {
            // For field "source" this gives "[UI] Missing reference in field 'source'"; a null or
            // empty field leaves only the prefix.
            return ("[UI] Missing reference" + (string.IsNullOrEmpty(field) ? "" : string.Format(" in field '{0}'", field)));
        }
    }
}
