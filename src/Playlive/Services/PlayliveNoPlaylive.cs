/*
 * Helpers for the offline build: a ready-made error for operations that need the server, throwaway
 * e-mail credentials, and a deterministic id derived from a value's hash.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Selrolor.Authentication;

namespace Selrolor.Playlive.Services
{
    public static class PlayliveNoPlaylive
    {
        #region Constants

        private const string LOCAL_ACCOUNTS_EMAIL_HOST = "noplaylive.local";

        #endregion

        #region Properties

        /// <summary>
        /// Each read builds a new exception instance, so a caller can throw it directly.
        /// </summary>
        public static NotImplementedException NotImplementedException
        {
            get { return new NotImplementedException("This operation needs the Playlive server: it is not available in the offline (NoPlaylive) build."); }
        }

        /// <summary>
        /// Each read makes fresh random credentials: a 32-hex-digit local name at the local host
        /// and a separate 32-hex-digit password, tied to the Registry's application id.
        /// </summary>
        public static EmailPasswordLoginData EmailPasswordLoginData
        {
            get
            {
                string name = Guid.NewGuid().ToString("N");
                string password = Guid.NewGuid().ToString("N");
                return new EmailPasswordLoginData(string.Format("{0}@{1}", name, LOCAL_ACCOUNTS_EMAIL_HOST), password, Registry.ApplicationId);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null label gives null. Otherwise the label's invariant-culture text (so 1.5 stays
        /// "1.5" in any locale) is MD5-hashed as UTF-8 and written as 32 lowercase hex digits, so
        /// equal labels always give equal ids.
        /// </summary>
        public static string GenerateId(object label)
        {
            if (label == null)
            {
                return null;
            }

            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Convert.ToString(label, CultureInfo.InvariantCulture)));
            }

            var result = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                result.Append(b.ToString("x2", CultureInfo.InvariantCulture));
            }
            return result.ToString();
        }

        #endregion
    }
}
