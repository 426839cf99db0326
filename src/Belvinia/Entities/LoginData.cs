using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Entity model used in Login_Normal request
    /// </summary>
    [Serializable]
    public class LoginData : DictionaryBasedEntity
    {
        public LoginData() { }

        /// <summary>
        /// Player's email
        /// </summary>
        public string email_address
        {
            get
            {
                return getValueOrDefault<string>("email_address");
            }
            // Written straight into the underlying data; the address format is not checked here.
            set
            {
                setValue("email_address", value);
            }
        }

        /// <summary>
        /// Player's password hash
        /// </summary>
        public string password
        {
            // The value is passed through as given; this class does no hashing.
            get
            {
                return getValueOrDefault<string>("password");
            }
            set
            {
                setValue("password", value);
            }
        }

        /// <summary>
        /// Target application unique id, this application must be in the same packet as the sender application
        /// </summary>
        public string application_id
        {
            get
            {
                return getValueOrDefault<string>("application_id");
            }
            set
            {
                setValue("application_id", value);
            }
        }

        /// <summary>
        /// Request body for Login_Normal. Only these three keys can appear, whatever else is in the
        /// underlying data.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = new Dictionary<string, object>();

            AddValueToDictionary("email_address", email_address, skipNulls, ref dict);
            AddValueToDictionary("password", password, skipNulls, ref dict);
            AddValueToDictionary("application_id", application_id, skipNulls, ref dict);

            return dict;
        }
    }

    /// <summary>
    /// Entity model used in Login_OAuth request
    /// </summary>
    [Serializable]
    public class OAuthLoginData : DictionaryBasedEntity
    {
        public OAuthLoginData() { }

        /// <summary>
        /// Target application unique id, this application must be in the same packet as the sender application
        /// </summary>
        public string application_id
        {
            get
            {
                return getValueOrDefault<string>("application_id");
            }
            set
            {
                setValue("application_id", value);
            }
        }

        /// <summary>
        /// Id of the external authentication service
        /// </summary>
        public string provider_name
        {
            get
            {
                return getValueOrDefault<string>("provider_name");
            }
            set
            {
                setValue("provider_name", value);
            }
        }

        /// <summary>
        /// User id on the external authentication service
        /// </summary>
        public string user_id
        {
            get
            {
                return getValueOrDefault<string>("user_id");
            }
            set
            {
                setValue("user_id", value);
            }
        }

        /// <summary>
        /// Access token on the external authentication service
        /// </summary>
        public string access_token
        {
            get
            {
                return getValueOrDefault<string>("access_token");
            }
            set
            {
                setValue("access_token", value);
            }
        }

        /// <summary>
        /// For twitter provider only
        /// </summary>
        public string token_secret
        {
            get
            {
                return getValueOrDefault<string>("token_secret");
            }
            set
            {
                setValue("token_secret", value);
            }
        }

        /// <summary>
        /// If true, a platform user account will be automatically created, if no account exists
        /// </summary>
        public bool? auto_create_account
        {
            // Nullable so that leaving it unset can be told apart from an explicit false.
            get
            {
                return getValueOrDefault<bool?>("auto_create_account");
            }
            set
            {
                setValue("auto_create_account", value);
            }
        }

        /// <summary>
        /// Only these six keys can appear in the Login_OAuth body. token_secret is listed for every
        /// provider, so skipNulls decides whether an unused one is sent.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = new Dictionary<string, object>();

            AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
            AddValueToDictionary("provider_name", provider_name, skipNulls, ref dict);
            AddValueToDictionary("user_id", user_id, skipNulls, ref dict);
            AddValueToDictionary("access_token", access_token, skipNulls, ref dict);
            AddValueToDictionary("token_secret", token_secret, skipNulls, ref dict);
            AddValueToDictionary("auto_create_account", auto_create_account, skipNulls, ref dict);

            return dict;
        }
    }
}
