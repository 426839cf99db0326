/*
 * Reads platform metadata without requiring a session: the platform version and the server time.
 * Both calls report a null callback through errorCallback before any request and pass
 * validateSession: false. The response text is parsed inside the callback. Instance is created
 * lazily and cleared by ResetInstance.
 */
using System;
using BestHTTP;
using Belvinia.Entities;
using Belvinia.Request;


namespace Belvinia.Services
{
    public class UtilsService : PlayliveService, IUtilsService
    {
        #region fields
        private static IUtilsService _instance = null;
        #endregion

        #region constructors
        public UtilsService() : base()
        {
        }
        #endregion

        #region properties
        public static IUtilsService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UtilsService();
                }
                return _instance;
            }
        }

        public static void ResetInstance()
        {
            _instance = null;
        }
        #endregion

        #region implementation of IUtilsService

        protected override string BaseServiceUri { get { return "utils"; } }

        /// <summary>
        /// Parses the body as a PlatformVersion, the input that VersionUtils.ExtractServerVersion
        /// expects.
        /// </summary>
        public void GetVersion(Action<PlatformVersion> callback, Action<System.Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback))
            {
                return;
            }
            this.Get("version", (text) =>
            {
                callback(EntityFactory<PlatformVersion>.Create(text, false));
            }, errorCallback, validateSession: false);
        }

        public void GetTime(Action<DateTime> callback, Action<System.Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback))
            {
                return;
            }
            // Rewrites the body before parsing: every '_' becomes ':' and every '-' becomes '/',
            // so "a-b_c" turns into "a/b:c".
            this.Get("utils/time", (text) =>
            {
                // Unity has problem with parsing date from Web. Handling it manually
                text = text.Replace('_', ':');
                text = text.Replace('-', '/');
                // Convert.ToDateTime uses the current culture. A string without an offset yields
                // an unspecified Kind, which ToUniversalTime treats as local time, so the value is
                // shifted by the device's offset.
                DateTime receivedTime = System.Convert.ToDateTime(text);

                // If time is receiving in local timezone (unity) we have to transfer it to GMT
                receivedTime = receivedTime.ToUniversalTime();

                callback(receivedTime);
            }, errorCallback, validateSession: false);
        }
        #endregion
    }
}
