using System;
using System.Collections.Generic;

using Belvinia.Entities;
using Belvinia.Services;
using ItemsCollection = Belvinia.Entities.Inventory.ItemsCollection;

namespace Belvinia.Managers
{
    /// <summary>
    /// Event handler for callback function of <see cref="SingleProfileGameManager.OnBeforeNewProfileCreated"/>
    /// that will be triggered before a new <see cref="TemplatedProfile"/> is created in the Playlive profiles service providing
    /// human friendly, type-specific callback handler for facilitating optional profile modifications possibly specific to certain
    /// situations without the need to separately create, re-use or save a new profile modified specifically within certain situations,
    /// such as specific gameplay progress, integrated guides, or functionalities.
    /// </summary>
    public delegate Dictionary<string, object> OnBeforeNewProfileCreatedEventHandler(Dictionary<string, object> newProfileProperties);
    
    /// <summary>
    /// Specialized generic game manager interface class implementing the <see cref="ISingleProfileGameManager{TProfile}"/> interface 
    /// and fully managed functionality on a single profile use case utilizing the <see cref="TemplatedProfile"/> class typed profile data structure 
    /// for resource editor based profile templates.	
    /// </summary>
    /// <see cref="ISingleProfileGameManager{TProfile}"/>
    public class SingleProfileGameManager<TProfile> : ISingleProfileGameManager<TProfile> where TProfile : AbstractProfile, new()
    {
        /// <summary>
        /// Static fields of a generic class are separate per closed type, so each TProfile has its
        /// own singleton.
        /// </summary>
        private static ISingleProfileGameManager<TProfile> _instance;

        /// <summary>
        /// Default constructor. Initializes services and setups default profile template and name for convenience.
        /// Intended to use as singleton via <see cref="Instance"/>
        /// </summary>
        public SingleProfileGameManager()
        {
            // Defaults to the shared service instances. Replace them through the setters before
            // the first call that uses them.
            AccountsService = Services.AccountsService.Instance;
            SessionsService = Services.SessionsService.Instance;
            ProfilesService = Services.ProfilesService.Instance;
            InventoryService = Services.InventoryService.Instance;

            // Label and name used for every profile this manager creates. Change them before
            // CreateNew or before a first login to an account that has no profile.
            ProfileTemplateResourceLabel = "PT_STANDARD";
            ProfileName = "Player";
        }

        /// <summary>
        /// Returns a singleton instance of <see cref="SingleProfileGameManager{TProfile}"/> created at the first call.
        /// </summary>
        /// <returns>
        /// Returns a <see cref="SingleProfileGameManager{TProfile}"/> singleton instance
        /// </returns>
        public static ISingleProfileGameManager<TProfile> Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SingleProfileGameManager<TProfile>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Resets the singleton instance of <see cref="SingleProfileGameManager{TProfile}"/>.
        /// </summary>
        public static void ResetInstance()
        {
            // The next Instance call builds a new manager with default services and
            // IsAuthenticated false.
            _instance = null;
        }

        /// <summary>
        /// Gets my profile if it is defined or null if it is not defined. The profile is defined after <see cref="LogIn"/>
        /// in back of the scenes internally such that the game manager resolves the profile of a user account. This getter
        /// is typed to return the same profile type as defined in <see cref="SingleProfileGameManager{TProfile}"/>
        /// of type <see cref="TProfile"/> for convenience such that no casting is required.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// The profile of a user or null.
        /// </value>
        public TProfile MyProfile
        {
            // Queries the service on every access and passes no error callback. IsMyProfile
            // therefore reads it twice.
            get { return ProfilesService.GetCurrentProfileOrNullAndNotifyError<TProfile>(null); }
        }

        /// <summary>
        /// Gets my account if it is defined or null if it is not defined. The account is defined after <see cref="LogIn"/>
        /// in back of the scenes internally such that the game manager resolves the profile of a user account.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// The account or null if not defined.
        /// </value>
        public Account MyAccount
        {
            get { return AccountsService.CurrentAccount; }
        }

        /// <summary>
        /// Gets the inventory.
        /// </summary>
        /// <value>
        /// The inventory items collection if successfully resolved through the <see cref="ProfilesService"/>with <see cref="RefreshInventory"/>
        /// or null if not resolved.
        /// </value>
        public ItemsCollection MyInventory { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this user is already logged into Playlive services.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// <b>true</b> if is authenticated; otherwise, <b>false</b>.
        /// </value>
        public bool IsAuthenticated { get; set; }

        /// <summary>
        /// Gets or sets the accounts service.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// The accounts service.
        /// </value>
        public IAccountsService AccountsService { get; set; }

        /// <summary>
        /// Gets or sets the sessions service.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// The sessions service.
        /// </value>
        public ISessionsService SessionsService { get; set; }

        /// <summary>
        /// Gets or sets the profiles service.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// The profiles service.
        /// </value>
        public IProfilesService ProfilesService { get; set; }

        /// <summary>
        /// Gets or sets the inventory service.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// The inventory service.
        /// </value>
        public IInventoryService InventoryService { get; set; }


        /// <summary>
        /// Gets or sets the resource label for a profile template to be used when creating events.
        /// As Playlive authentication relies on email address as a unique identification, each user can have multiple profiles
        /// each of which can be of different type. As an optimization for "one profile type per email address" requirement, such
        /// profile can be named user insensitively. Please notice this only when you manage another profile type method.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// The profile template resource label to be used on profile events.
        /// </value>
        public string ProfileTemplateResourceLabel { get; set; }

        /// <summary>
        /// Gets or sets the profile name to be used when creating the profile via Playlive SDK to override the almost conventional "Player".
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        /// <value>
        /// The profile name.
        /// </value>
        public string ProfileName { get; set; }

        /// <summary>
        /// Event for catching new profile before it is going to be created so that may be used
        /// to add additional fields to the new profile or otherwise customize the outgoing event.
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        /// </summary>
        public event OnBeforeNewProfileCreatedEventHandler OnBeforeNewProfileCreated;

        /// <summary>
        /// Creates a new account and a new profile to mange the Playlive session from a first installation. Implementation
        /// of <see cref="CreateNew"/>.
        /// </summary>
        /// <param name="emailAddress">
        /// <para>
        /// Unique email address of the user registering a new account.
        /// </para>
        /// </param>
        /// <param name="password">
        /// <para>
        /// The intial plain text password of the user registering a new account. Usually captured provided
        /// by the user and may be overriden later by using <see cref="AccountsService.ChangePassword"/>.
        /// </para>
        /// </param>
        /// <param name="callback">
        /// <para>
        /// A callback that will be invoked when the SDK manager has create the account and all necessary data
        /// required by the Playlive SDK to manage a profile-centric managed Playlive session.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback that will be invoked if error has occured during the account creation sequence.
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        public void CreateNew(string emailAddress, string password, string fullName, Action callback, Action<Exception> errorCallback = null)
        {
            // All checks run before any request, so invalid input reaches only errorCallback.
            // fullName is required as well.
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(emailAddress, "emailAddress", errorCallback)) { return; }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(password, "password", errorCallback)) { return; }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(fullName, "fullName", errorCallback)) { return; }
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) { return; }

            // Sequence: create account, log in, create profile, load inventory, set
            // IsAuthenticated, then call back. A failure at any step goes to errorCallback and
            // leaves IsAuthenticated unchanged. An account created before a later failure remains
            // on the server.
            this.AccountsService.Create(
                new Account
                {
                    email_address = emailAddress,
                    password = password,
                    fullname = fullName
                },
                (Account account) =>
                {
                    // The same credentials are reused to log in immediately after the account is
                    // created.
                    this._onFirstLogin(emailAddress, password, () =>
                    {
                        // Set only after the profile and inventory are both loaded, so the guarded
                        // methods cannot run on a half-initialized session.
                        this.IsAuthenticated = true;
                        callback();
                    }, errorCallback);
                },
                errorCallback, true
            ); // end <AccountsService.Create>
        }

        /// <summary>
        /// Log into an existing account. Implementation of <see cref="LogIn"/>.
        /// </summary>
        /// <param name="emailAddress">
        /// <para>
        /// Unique email address of the user logging in.
        /// </para>
        /// </param>
        /// <param name="password">
        /// <para>
        /// The plain text password of the user logging in on a newly installed application.
        /// </para>
        /// </param>
        /// <param name="callback">
        /// <para>
        /// A callback that will be invoked when the SDK manager has logged into the account
        /// and all necessary data, such as profile and inventory, have been retrieved to
        /// manage a profile-centric session with only a single profile.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback that will be invoked if error has occured during the log in sequence.
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        public void LogIn(string emailAddress, string password, Action callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(emailAddress, "emailAddress", errorCallback)) { return; }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(password, "password", errorCallback)) { return; }
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) { return; }

            // The required information for session (account id) will be retrieved automatically
            // to SessionsService.CurrentSession. The profile ID will be retrieved
            // internally as well from profiles service
            this.SessionsService.Login(
                new LoginData
                {
                    email_address = emailAddress,
                    password = password
                },
                (Session session) =>
                {
                    // Refreshes the profile, then the inventory. If the account has no profile
                    // yet, one is created on the way.
                    this._onNextLogin(() =>
                    {
                        // notify that now we are logged-in with a profile
                        this.IsAuthenticated = true;
                        callback();
                    }, errorCallback);
                },
                errorCallback // pass error
            ); // end <SessionsService.Login>
        }

        /// <summary>
        /// Gets all inventory items- Use after login is successfull to get the user inventory.
        /// This pre-fetches the ItemsCollection from <see cref="IInventoryService.GetMyInventory"/>. 
        /// Only required when using inventory functionality. Implementation of <see cref="RefreshInventory"/>.
        /// </summary>
        /// <param name="callback">
        /// <para>
        /// A callback that will be invoked when the SDK manager has received the inventory items
        /// in an <see cref="ItemsCollection"/> object.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback that will be invoked if error has occured during the log in sequence.
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        public void RefreshInventory(Action callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) { return; }

            // The guard checks only the flag. It is publicly settable, and nothing in this class
            // sets it back to false.
            if (!IsAuthenticated)
            {
                CallbackTools.NotifyError(new InvalidSDKUsageException("Not Authenticated. Call LogIn/CreateNew first"), errorCallback);
                return;
            }

            this._refreshInventory(callback, errorCallback);
        }

        /// <summary>
        /// Gets the profile of a logged-in user. Internally calls the <see cref="IProfilesService{TProfile}.Get"/> but without the need to
        /// provide any data set criterias as the user session is controlled externally and always pre-filtered towards the profile
        /// of the user. Implementation of <see cref="RefreshProfile"/>.
        /// </summary>
        /// <param name="callback">
        /// <para>
        /// A callback that will be invoked when the SDK manager has received the profile
        /// of the user.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback that will be invoked if error has occured during the log in sequence.
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        public void RefreshProfile(Action callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) { return; }

            if (!IsAuthenticated)
            {
                CallbackTools.NotifyError(new InvalidSDKUsageException("Not Authenticated. Call LogIn/CreateNew first"), errorCallback);
                return;
            }

            this._refreshProfile(callback, errorCallback);
        }

        /// <summary>
        /// Saves the profile managed by the SDK on the Playlive services. Implementation of <see cref="SaveProfile"/>.
        /// </summary>
        /// <param name="changes">
        /// <para>
        /// Profile object containing the possibly changed data that will be updated
        /// on the Playlive services. This can be the profile get via 
        /// or a new object with only the fields that need saving added.
        /// </para>
        /// </param>
        /// <param name="callback">
        /// <para>
        /// A callback that will be invoked when the SDK manager has saved the profile data.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback that will be invoked if error has occured during the log in sequence.
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        public void SaveProfile(TProfile changes, Action callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(changes, "changes", errorCallback)) { return; }
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) { return; }

            if (!IsAuthenticated)
            {
                CallbackTools.NotifyError(new InvalidSDKUsageException("Not Authenticated. Call LogIn/CreateNew first"), errorCallback);
                return;
            }

            // ProfilesService.Update takes the error callback before the success callback, unlike
            // the other service calls here.
            this.ProfilesService.Update<TProfile>(changes, errorCallback, callback);
        }

        /// <summary>
        /// Check if profile is mine - can be used to filter items in inventory or where
        /// profile id is needed. Implementation of <see cref="IsMyProfile"/>.
        /// </summary>
        /// <param name="profileID">Profile interface reference to be checked against <c>SingleProfileGameManager.Instance.MyProfile.id</c>.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="profileID"/> equals to the profile id of <c>SingleProfileGameManager.Instance.MyProfile.id</c>.
        /// </returns>
        /// <see cref="ISingleProfileGameManager{TProfile}"/>
        public bool IsMyProfile(string profileID)
        {
            // False whenever no profile is loaded, even for a null profileID.
            return this.MyProfile != null && this.MyProfile.id == profileID;
        }
        #region private utility
        private void _onFirstLogin(string emailAddress, string password, Action callback, Action<Exception> errorCallback)
        {
            SessionsService.Login(new LoginData { email_address = emailAddress, password = password },
                (Session session) =>
                {
                    _createProfileAndSetAsCurrent(callback, errorCallback);
                },
                errorCallback // pass error
            );  // end <SessionsService.Login>
        }

        private void _createProfileAndSetAsCurrent(Action callback, Action<Exception> errorCallback)
        {
            // Profile was not created yet so create it and set it as current
            TemplatedProfile newProfile = new TemplatedProfile()
            {
                name = ProfileName,
                profile_template = ProfileTemplateResourceLabel
            };

            // With several subscribers, only the return value of the last one invoked is kept, as
            // with any multicast delegate that returns a value.
            if (this.OnBeforeNewProfileCreated != null)
            {
                // The handler starts from an empty dictionary and its result replaces properties.
                // Without subscribers, properties is left unset.
                newProfile.properties = 
                    this.OnBeforeNewProfileCreated(new Dictionary<string, object>());
            }

            // The returned profile is not used here; the chain goes straight on to load the
            // inventory.
            this.ProfilesService.Create<TemplatedProfile, TProfile>(newProfile, (TProfile profile) =>
                {
                    _refreshInventory(callback, errorCallback);
                },
                errorCallback, true   // pass error
            ); // end <ProfilesService.Create>
        }

        private void _onNextLogin(Action callback, Action<Exception> errorCallback)
        {
            _refreshProfile(() =>
            {
                _refreshInventory(callback, errorCallback);
            },
            errorCallback);
        }

        private void _onProfilesRefreshed(TProfile[] profiles, Action callback, Action<Exception> errorCallback)
        {
            // Receives a reply and knows that we have one profile already registered ( possibly get called again...)
            try
            {
                // Get the first profile from SDK and set it as currently managed one
                // Note: we are only dealing with one profile per user here
                ProfilesService.CurrentProfile = profiles[0];
                callback();
            }
            catch (IndexOutOfRangeException)
            {
                // Creates the profile from ProfileName and ProfileTemplateResourceLabel, then
                // loads the inventory before calling back.
                _createProfileAndSetAsCurrent(callback, errorCallback);
            }
        }

        private void _onInventoryRefreshed(ItemsCollection items, Action callback)
        {
            // MyInventory holds this result until the next refresh.
            MyInventory = items;
            callback();
        }

        private void _refreshInventory(Action callback, Action<Exception> errorCallback = null)
        {
            this.InventoryService.GetMyInventory(
                (ItemsCollection items) =>
                {
                    _onInventoryRefreshed(items, callback);
                },
                errorCallback // pass error
            ); // end <InventoryService.GetMyInventory>
        }

        private void _refreshProfile(Action callback, Action<Exception> errorCallback = null)
        {
            // Refresh profile
            Criteria currentUsersProfileCriteria = new Criteria();
            // "ord" - the position in friend list will always be 0 when part of profile friend list, because
            // friend list is separate from a profile data even if exists for every profile
            currentUsersProfileCriteria.Filters.AddSimpleValueFilter("ord", 0);
            // #account_id will add the filter value as: "account_id" : "uuid",
            currentUsersProfileCriteria.Filters.AddSimpleValueFilter("account_id", SessionsService.CurrentSession.account_id);
            // Filters on ord 0 and on the account id of the current session. CurrentSession must
            // already be set, which holds because this runs only after a successful login.
            ProfilesService.Get<TProfile>(currentUsersProfileCriteria,
                (TProfile[] profiles) =>
                {
                    _onProfilesRefreshed(profiles, callback, errorCallback);
                },
                errorCallback
            ); // end <ProfilesService.Get>
        }
        #endregion
    }
}
