/*
 * Keeps one email and password pair in Unity PlayerPrefs, under keys built from an application id.
 * That id is the one given to the constructor or, when that is null, Registry.ApplicationId. Load
 * reports credentials only when a non-empty email is stored. Save with no email clears both keys
 * instead of storing anything. Reset and Save both call PlayerPrefs.Save after changing the keys.
 */
using Selrolor.Playlive.Services;
using UnityEngine;

namespace Selrolor.Authentication
{
    public class PlayerPrefsEmailPasswordCredentialSource : IEmailPasswordCredentialSource
    {
        #region Constants

        private const string KEY_FORMAT_FOR_EMAIL_ADDRESS = "Selrolor.Authentication.{0}.EmailAddress";
        private const string KEY_FORMAT_FOR_PASSWORD = "Selrolor.Authentication.{0}.Password";

        #endregion

        #region Fields

        private readonly string applicationId;

        #endregion

        #region Constructors

        public PlayerPrefsEmailPasswordCredentialSource(string applicationId)
        {
            this.applicationId = applicationId;
        }

        #endregion

        #region Properties

        private string ApplicationId
        {
            // This is read again on every key access, so with a null constructor id the keys
            // follow whatever Registry.ApplicationId is at that moment; for example, an id of
            // "abc" gives the email key "Selrolor.Authentication.abc.EmailAddress".
            get { return this.applicationId ?? Registry.ApplicationId; }
        }

        private string EmailAddressKey
        {
            get { return string.Format(KEY_FORMAT_FOR_EMAIL_ADDRESS, this.ApplicationId); }
        }

        private string PasswordKey
        {
            get { return string.Format(KEY_FORMAT_FOR_PASSWORD, this.ApplicationId); }
        }

        #endregion

        #region IEmailPasswordCredentialSource

        public bool Load(out EmailPasswordLoginData credentials)
        {
            credentials = null;
            // The null default means a missing key is treated the same as an empty one: both
            // return false with credentials set to null.
            string emailAddress = PlayerPrefs.GetString(this.EmailAddressKey, null);
            if (string.IsNullOrEmpty(emailAddress))
            {
                return false;
            }

            // A stored email with no stored password loads with an empty password.
            credentials = new EmailPasswordLoginData(emailAddress, PlayerPrefs.GetString(this.PasswordKey, string.Empty), this.ApplicationId);
            return true;
        }

        public void Reset()
        {
            PlayerPrefs.DeleteKey(this.EmailAddressKey);
            PlayerPrefs.DeleteKey(this.PasswordKey);
            PlayerPrefs.Save();
        }

        public void Save(EmailPasswordLoginData credentials)
        {
            // A null object or an empty email deletes what was stored, so Load returns false
            // afterwards.
            if (credentials == null || string.IsNullOrEmpty(credentials.EmailAddress))
            {
                this.Reset();
                return;
            }

            PlayerPrefs.SetString(this.EmailAddressKey, credentials.EmailAddress);
            // A null password is stored as empty, the same value Load gives back for a missing
            // password.
            PlayerPrefs.SetString(this.PasswordKey, credentials.Password ?? string.Empty);
            PlayerPrefs.Save();
        }

        #endregion
    }
}
