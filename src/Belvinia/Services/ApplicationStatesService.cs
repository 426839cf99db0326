/*
 * Reads and creates application states scoped to the application id in Settings. The Get methods
 * add that id as a filter and turn the response text into State entities. Create validates its
 * input and sends the state together with the given action. Delete and Update are replaced by
 * versions that only report an InvalidSDKUsageException through the error callback.
 */
namespace Belvinia.Services
{
    using System;
    using System.Collections.Generic;
    using BestHTTP;

    using Request;
    using Entities;

    public class ApplicationStatesService : PlayliveService, IApplicationStatesService
    {
        /// <summary>
        /// Created lazily on first access to Instance and kept until ResetInstance clears it.
        /// </summary>
        private static IApplicationStatesService _instance;

        public ApplicationStatesService()
        {
            // Taken once, here, so this instance keeps the sessions service that existed when it
            // was built.
            SessionsService = Services.SessionsService.Instance;
        }

        public static IApplicationStatesService Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ApplicationStatesService();

                return _instance;
            }
        }

        /// <summary>
        /// Warning: 
        /// Resetting the instance could lead to (probably) thrown exceptions in the Playlive service.
        /// </summary>
        public static void ResetInstance()
        {
            _instance = null;
        }

        protected override string BaseServiceUri { get { return "states"; } }

        public void Get(Criteria criteria, Action<State[]> callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(criteria, "criteria", errorCallback)) 
                return;
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) 
                return;

            // The filter is added to the caller's own Criteria object rather than a copy, so it
            // remains there after the call.
            criteria.Filters.AddSimpleValueFilter("application_id", Settings.ApplicationID);

            Get(criteria, (responseText) =>
            {
                callback(EntityFactory<State>.CreateArray(responseText));
            }, errorCallback, true);
        }

        public void GetSingle(Criteria criteria, Action<State> callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(criteria, "criteria", errorCallback)) 
                return;
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) 
                return;

            criteria.Filters.AddSimpleValueFilter("application_id", Settings.ApplicationID);

            Get(criteria, (responseText) =>
            {
                // Unlike the array path in Get, CreateOrDefault is also handed the error callback.
                callback(EntityFactory<State>.CreateOrDefault(responseText, true, errorCallback));
            }, errorCallback, true);
        }

        public void GetSingleByID(string id, Action<State> callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(id, "id", errorCallback))
                return;

            Criteria criteria = new Criteria();

            // GetSingle adds the application_id filter next to this id filter.
            criteria.Filters.AddSimpleValueFilter("id", id);

            GetSingle(criteria, callback, errorCallback);
        }

        /// <summary>
        /// Creates a state.
        /// </summary>
        /// <param name="action">Action</param>
        /// <param name="state">State</param>
        /// <param name="callback">Callback Action</param>
        /// <param name="errorCallback">Error callback Action(E)</param>
        public void Create(string action, AppliedState state, Action<State> callback = null, Action<Exception> errorCallback = null)
        {
            // The state is checked before the action; the first failure goes to errorCallback and
            // stops the call.
            if (!ValidatorTools.ArgumentIsNotNull(state, "state", errorCallback))
                return;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(action, "action", errorCallback))
                return;

            // With no callback the built delegate is null, so no response parsing is set up.
            Action<string> innerCallback = _constructCreateApplicationStateCallback(callback);

            Create(state, innerCallback, errorCallback, true, action, false);
        }

        /// <summary>
        /// Because these methods use new rather than override, a call made through a
        /// PlayliveService reference reaches the base method instead.
        /// </summary>
        [Obsolete("Not available")]
        public new void Delete(string id, Action callback = null, Action<Exception> errorCallback = null, Dictionary<string, object> additionalQueryParameters = null)
        {
            // Sends no request; it only reports the error through errorCallback.
            CallbackTools.NotifyError(new InvalidSDKUsageException("Deleting Application States is not available."), errorCallback);
        }

        [Obsolete("Not available")]
        public new void Update(string id, DictionaryBasedEntity updateCriteria, Action<Exception> errorCallback = null, string domainParameter = null, Action callback = null)
        {
            CallbackTools.NotifyError(new InvalidSDKUsageException("Updating Application Status is not available for players."), errorCallback);
        }

        /// <summary>
        /// Returns null when no callback is given, so Create then has nothing to run for the
        /// response.
        /// </summary>
        private Action<string> _constructCreateApplicationStateCallback(Action<State> callback)
        {
            Action<string> innerCallback = null;

            if (callback != null)
            {
                innerCallback = (text) =>
                {
                    State application = EntityFactory<State>.Create(text, false);

                    if (callback != null)
                    {
                        callback(application);
                    }
                };
            }

            return innerCallback;
        }


    }//cls
}
