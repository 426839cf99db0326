/*
 * Derives the server's version string from a PlatformVersion and compares dotted three-part
 * versions numerically.
 */
using System;
using Belvinia.Entities;

namespace Belvinia
{
    public class VersionUtils
    {
        public VersionUtils()
        {
        }

        /// <summary>
        /// Returns the text between "release-" and the next '-' in GIT_COMMIT, so
        /// "abc-release-2.5.1-7" gives "2.5.1". Without "release-" or a following '-', it falls
        /// back to API_VERSION with every 'v' removed, so "v2.5.1" gives "2.5.1".
        /// </summary>
        public static string ExtractServerVersion(PlatformVersion version)
        {
            string gitCommit = version.GIT_COMMIT;
            const string releaseTag = "release-";
            int gitPrefixStart = gitCommit.IndexOf(releaseTag);
            int gitPrefixEnd = gitPrefixStart >= 0 ? gitCommit.IndexOf("-", gitPrefixStart + releaseTag.Length) : -1;
            if ((gitPrefixStart >= 0) & (gitPrefixEnd > 0))
            {
                int gitVersionLength = gitPrefixEnd - gitPrefixStart - releaseTag.Length;
                string suffix = gitCommit.Substring(gitPrefixStart + releaseTag.Length, gitVersionLength);

                return suffix;
            }

            string apiversion = version.API_VERSION;
            return apiversion.Replace("v", string.Empty);
        }

        /// <summary>
        /// True when current is at least required, comparing major, then minor, then patch. Both
        /// strings must split on '.' into exactly three parts, or ArgumentException is thrown. For
        /// example 2.10.0 against 2.9.5 is true because 10 &gt; 9, and 2.9.4 against 2.9.5 is
        /// false.
        /// </summary>
        public static bool ServerSupportVersion(string currentVersion, string requiredVersion)
        {
            string[] requiredVersionElements = requiredVersion.Split(new string[] { "." }, StringSplitOptions.None);
            if (requiredVersionElements.Length != 3)
                throw new ArgumentException("Invalid version string format");


            int reqMajor = 0;
            int reqMinor = 0;
            int reqPatch = 0;

            // TryParse failures leave 0, so a part like "x" counts as zero: "2.x.1" compares as
            // 2.0.1.
            int.TryParse(requiredVersionElements[0], out reqMajor);
            int.TryParse(requiredVersionElements[1], out reqMinor);
            int.TryParse(requiredVersionElements[2], out reqPatch);

            string[] serverVersionsElements = currentVersion.Split(new string[] { "." }, StringSplitOptions.None);

            if (serverVersionsElements.Length != 3)
                throw new ArgumentException("Invalid server version string format");

            int serverMajor = 0;
            int serverMinor = 0;
            int serverPatch = 0;

            int.TryParse(serverVersionsElements[0], out serverMajor);
            int.TryParse(serverVersionsElements[1], out serverMinor);
            int.TryParse(serverVersionsElements[2], out serverPatch);

            // A positive difference decides at once. Equal parts move on to the next part, and a
            // negative difference returns false.
            int remaining = serverMajor - reqMajor;

            if (remaining > 0)
                return true;

            if (remaining == 0)
            {
                remaining = serverMinor - reqMinor;
                if (remaining > 0)
                    return true;

                if (remaining == 0)
                {
                    remaining = serverPatch - reqPatch;

                    if (remaining >= 0)
                        return true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return false;
            }
        }
    }
}
