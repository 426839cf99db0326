// Stand-in for UnityEngine (Unity engine): WWW, only its URL escaping helpers (nothing is downloaded).
using System;

namespace UnityEngine
{
    public static class WWW
    {
        // as Unity does: spaces become '+', other reserved characters %XX
        public static string EscapeURL(string s)
        {
            return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
        }

        public static string UnEscapeURL(string s)
        {
            return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }
}
