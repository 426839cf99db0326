/*
 * Keeps one lazily created profiles service and wraps the base service's create, get and update
 * calls with typed conversion of the reply text. Create fills in a missing application id from the
 * current session, sends the profile, parses the reply and can make it the current profile. Get
 * without criteria filters by the session's account id. Update without an id targets
 * CurrentProfile, and once the update reports back, it copies the sent fields into CurrentProfile
 * when the ids match. The constructor reads the session and relations singletons, so those must be
 * usable when Instance is first read.
 */
using System;
using Belvinia.Entities;

namespace Belvinia.Services
{
    public class ProfilesService : PlayliveService, IProfilesService
    {
        #region fields

        /// <summary>
        /// Set on the first read of Instance; it is assigned nowhere else.
        /// </summary>
        private static IProfilesService _instance;

        #endregion

        #region constructors

        /// <summary>
        /// Takes the shared session and relations instances, so every ProfilesService uses the same
        /// session state as the rest of the services.
        /// </summary>
        public ProfilesService()
        {
            this.SessionsService = Belvinia.Services.SessionsService.Instance;
            this.RelationsService = Belvinia.Services.RelationsService.Instance;
        }

        #endregion

        #region properties

        public static IProfilesService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ProfilesService();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Segment the base service is given as its base URI for these calls.
        /// </summary>
        protected override string BaseServiceUri { get { return "profiles"; } }

        // The profile the other services work on (inventory, achievements, rewards, scores...).
        public AbstractProfile CurrentProfile { get; set; }

        public IRelationsService RelationsService { get; set; }

        #endregion

        #region IProfilesService implementation

        /// <summary>
        /// Single-type form: the reply is parsed into the same type as the profile sent.
        /// </summary>
        public void Create<TProfile>(TProfile profile, Action<TProfile> callback = null, Action<Exception> errorCallback = null,
            bool setAsMyProfile = false) where TProfile : AbstractProfile, new()
        {
            this.Create<TProfile, TProfile>(profile, callback, errorCallback, setAsMyProfile);
        }

        /// <summary>
        /// TProfileReturned lets the reply be parsed into a different profile type from the one
        /// sent.
        /// </summary>
        public void Create<TProfile, TProfileReturned>(TProfile profile, Action<TProfileReturned> callback = null,
            Action<Exception> errorCallback = null, bool setAsMyProfile = false)
            where TProfile : AbstractProfile, new()
            where TProfileReturned : AbstractProfile, new()
        {
            // Returns without sending anything when the profile is null or the session check
            // fails.
            if (!ValidatorTools.ArgumentIsNotNull(profile, "profile", errorCallback)) return;
            if (!this.checkSession(errorCallback)) return;

            // A profile with no application id gets the one from the current session, so callers
            // may leave it empty.
            if (string.IsNullOrEmpty(profile.application_id))
            {
                profile.application_id = this.SessionsService.CurrentSession.application_id;
            }

            // CurrentProfile is set before the caller's callback runs, so the callback already
            // sees the created profile as current.
            Action<string> innerCallback = (text) =>
            {
                TProfileReturned created = EntityFactory<TProfileReturned>.Create(text);
                if (setAsMyProfile)
                {
                    this.CurrentProfile = created;
                }
                if (callback != null)
                {
                    callback(created);
                }
            };
            base.Create(profile, innerCallback, errorCallback);
        }

        /// <summary>
        /// Lists the profiles whose account_id equals the current session's account id.
        /// </summary>
        public void Get<TProfile>(Action<TProfile[]> callback, Action<Exception> errorCallback = null) where TProfile : AbstractProfile, new()
        {
            if (!this.checkSession(errorCallback)) return;

            var criteria = new Criteria();
            criteria.Filters.AddSimpleValueFilter("account_id", this.SessionsService.CurrentSession.account_id);
            this.Get<TProfile>(criteria, callback, errorCallback);
        }

        public void Get<TProfile>(Criteria criteria, Action<TProfile[]> callback, Action<Exception> errorCallback = null) where TProfile : AbstractProfile, new()
        {
            // The result only reaches the caller through the callback, so a null callback stops
            // the call here.
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;

            Action<string> innerCallback = (text) => callback(EntityFactory<TProfile>.CreateArray(text));
            this.Get(criteria, innerCallback, errorCallback);
        }

        public void Update<TProfile>(TProfile updateCriteria, Action<Exception> errorCallback = null, Action callback = null)
            where TProfile : AbstractProfile, new()
        {
            // Asking for AbstractProfile fails only when CurrentProfile is null, since any profile
            // matches that type.
            var current = this.GetCurrentProfileOrNullAndNotifyError<AbstractProfile>(errorCallback);
            if (current == null) return;

            this.Update<TProfile>(current.id, updateCriteria, errorCallback, callback);
        }

        public void Update<TProfile>(string id, TProfile updateCriteria, Action<Exception> errorCallback = null, Action callback = null)
            where TProfile : AbstractProfile, new()
        {
            // The merge below reads updateCriteria, so a null value stops the call here.
            if (!ValidatorTools.ArgumentIsNotNull(updateCriteria, "updateCriteria", errorCallback)) return;

            Action innerCallback = () =>
            {
                var current = this.CurrentProfile;
                // The merge only runs when the updated id is the current profile's. If
                // updateCriteria is the current profile object itself, it already holds the new
                // values and is skipped.
                if (current != null && current.id == id && !ReferenceEquals(current, updateCriteria))
                {
                    foreach (var field in updateCriteria.ToDictionary(true))
                    {
                        // Each sent key overwrites the value stored under that key; keys not sent
                        // keep their old values.
                        current.Data[field.Key] = field.Value;
                    }
                }
                CallbackTools.Call(callback);
            };
            // innerCallback is passed as the completion action, so the local merge waits until the
            // base update reports back.
            this.Update(id, (DictionaryBasedEntity)updateCriteria, errorCallback, null, innerCallback);
        }

        /// <summary>
        /// Casts CurrentProfile to TProfile. On failure it reports an InvalidSDKUsageException and
        /// returns null. The message tells an unset profile apart from a wrong type: asking for a
        /// type named Y when another type is set gives "Current profile is not a Y."
        /// </summary>
        public TProfile GetCurrentProfileOrNullAndNotifyError<TProfile>(Action<Exception> errorCallback) where TProfile : AbstractProfile
        {
            var profile = this.CurrentProfile as TProfile;
            if (profile == null)
            {
                string message = this.CurrentProfile == null
                    ? "Current profile not set in ProfilesService."
                    : string.Format("Current profile is not a {0}.", typeof(TProfile).Name);
                CallbackTools.NotifyError(new InvalidSDKUsageException(message), errorCallback);
            }
            return profile;
        }

        #endregion
    }
}
