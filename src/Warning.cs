/*
 * Builds log message strings for missing components and missing references by filling fixed format
 * templates. Both methods are static, hold no state and only return text, so callers decide
 * whether and how to log it.
 */
using UnityEngine;

namespace Selrolor
{
    public static class Warning
    {
        const string MSG_FOR_MISSING_COMPONENT = "Missing component '{0}'";
        const string MSG_FOR_MISSING_REFERENCE = "Missing reference";
        const string MSG_FOR_MISSING_REFERENCE_IN_FIELD = "Missing reference in field '{0}'";

        public static string GetMissingComponentMsg<T>() where T : Component
        {
            // Only the type's short name goes into the text, without its namespace; for example a
            // Rigidbody gives "Missing component 'Rigidbody'".
            return string.Format(MSG_FOR_MISSING_COMPONENT, typeof(T).Name);
        }

        public static string GetMissingReferenceMsg(string field = null)
        {
            // A null or empty field selects the template without a placeholder, and string.Format
            // ignores the unused argument. Otherwise the name fills the placeholder, so "speed"
            // gives "Missing reference in field 'speed'".
            return string.Format(string.IsNullOrEmpty(field) ? MSG_FOR_MISSING_REFERENCE : MSG_FOR_MISSING_REFERENCE_IN_FIELD, field);
        }
    }
}
