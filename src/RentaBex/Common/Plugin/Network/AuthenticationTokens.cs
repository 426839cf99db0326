/*
 * Holds the token fields of an authentication response; [Serializable] and the snake_case public
 * field names let a serializer fill them by name.
 */
using System;

namespace RentaBex.Common.Plugin.Network
{
    [Serializable]
    public class AuthenticationTokens
    {
        public string access_token;
        public string refresh_token;
        public int expires_in;
        public string scope;

        public AuthenticationTokens()
        {
        }

        /// <summary>
        /// Leaves expires_in at 0 and scope null.
        /// </summary>
        public AuthenticationTokens(string accessToken, string refreshToken)
        {
            access_token = accessToken;
            refresh_token = refreshToken;
        }
    }
}
