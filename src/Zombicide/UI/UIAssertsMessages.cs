using UnityEngine;

using Selrolor.Zombicide.Helpers;
using Selrolor.Zombicide.Settings;
using Selrolor.Zombicide.UI.Data;

namespace Selrolor.Zombicide.UI
{
    public static class UIAssertsMessages
    {
        public static string GetMissingReferenceMsg(string field = null)
        {
            return ("[UI] Missing reference" + (string.IsNullOrEmpty(field) ? "" : string.Format(" in field '{0}'", field)));
        }
    }
}
