/*
 * Holds global configuration as static state. It keeps per-server-instance tables of base URI,
 * fallback URI and application ID, chosen by CurrentServerInstanceType, plus logging flags, a
 * session renewal flag, the API version and the game version. BaseUri and ApplicationID read their
 * tables with the indexer, so they throw KeyNotFoundException until an entry for the current type
 * exists. FallbackUri is looked up once and then cached.
 */
using System;
using System.Collections.Generic;

namespace Belvinia
{
    public static class Settings
    {
        /// <summary>
        /// Keyed by server instance type, and read through BaseUri for the type selected in
        /// CurrentServerInstanceType.
        /// </summary>
        public static IDictionary<ServerInstanceTypes,Uri> BaseUris = new Dictionary<ServerInstanceTypes,Uri>();
        public static IDictionary<ServerInstanceTypes,Uri> FallbackUris = new Dictionary<ServerInstanceTypes,Uri>();
        public static IDictionary<ServerInstanceTypes,string> ApplicationIDs = new Dictionary<ServerInstanceTypes,string>();
        public static ServerInstanceTypes CurrentServerInstanceType;
        public static Uri BaseUri { get { return BaseUris[CurrentServerInstanceType]; } }
        private static string _apiVersion;
        public static bool UseAutomaticSessionRenewal = false;

        private static Uri _fallbackURI = null;
        /// <summary>
        /// Cached after the first successful lookup and not refreshed when
        /// CurrentServerInstanceType changes, unless it is set back to null. With no entry for the
        /// current type, TryGetValue leaves it null and the lookup repeats on the next read.
        /// </summary>
        public static Uri FallbackUri
        {
            get
            {
                if (_fallbackURI == null)
                {
                    FallbackUris.TryGetValue(CurrentServerInstanceType, out _fallbackURI);
                }
                return _fallbackURI;
            }
            set
            {
                _fallbackURI = value;
            }
        }
        public static bool UseFallbackUri
        {
            get;
            set;
        }

        public static bool IsLogEnabled = false;
        public static bool IsLogPersisted = false;


        public static string ApplicationID { get{ return ApplicationIDs[CurrentServerInstanceType]; } }

        /// <summary>
        /// The setter throws ArgumentException for null or empty values and for values without a
        /// match of the pattern. IsMatch searches anywhere in the string, so "v2.1.0" passes while
        /// "1.9.0" fails.
        /// </summary>
        public static string APIVersion
        {
            get
            {
                return _apiVersion;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("API Version must be set");
                }
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, "2.[0-9]+.[0-9]+"))
                {
                    throw new ArgumentException("API Version has invalid format");
                }
                _apiVersion = value;
            }
        }

        public static int GameVersion { set; get; }    
    }
}
