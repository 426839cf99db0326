/*
 * Sends and reads messages through the "messages" endpoint of the shared service base class. Both
 * Create overloads stamp the message with the application id and the current profile as sender.
 * They then hand it to an inherited Create that takes a string callback, wrapping the caller's
 * callback so the returned JSON becomes a Message. GetMyMessages filters on the current profile as
 * destination and goes through Get, which adds application and broadcast filters and parses an
 * array. ReceiveAttachment posts a claim for one message on behalf of a profile.
 */
using System;
using System.Collections.Generic;
using BestHTTP;

namespace Belvinia.Services
{
    public class MessagesService : PlayliveService, IMessagesService
    {
        #region Instance

        /// <summary>
        /// Stays null until Instance is first read; after ResetInstance, the next read builds a new
        /// service that picks up whatever profile and session singletons exist at that moment.
        /// </summary>
        private static IMessagesService _instance;
        public static IMessagesService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MessagesService();
                }

                return _instance;
            }
        }

        public static void ResetInstance()
        {
            _instance = null;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Supplies CurrentProfile, which becomes the sender on created messages and the
        /// destination filter in GetMyMessages; it is settable so another implementation can
        /// replace the singleton bound in the constructor.
        /// </summary>
        public IProfilesService ProfilesService { get; set; }

        #endregion

        #region Service Constants

        /// <summary>
        /// Relative path segment; ReceiveAttachment extends it with the application id, message id
        /// and "claim".
        /// </summary>
        protected override string BaseServiceUri { get { return "messages"; } }

        #endregion

        public MessagesService()
        {
            // Both services are captured once here, so later resets of those singletons are not
            // seen by an existing instance.
            ProfilesService = Belvinia.Services.ProfilesService.Instance;
            SessionsService = Belvinia.Services.SessionsService.Instance;
        }

        #region IMessagesService API

        public virtual void Create(Belvinia.Entities.Message msg, Action<Belvinia.Entities.Message> callback,
                                    Action<Exception> errorCallback = null)
        {
            // The session is checked before any defaults are applied or a request is built.
            if (!checkSession(errorCallback))
                return;

            // _addDefaultValues reports a missing profile or empty profile id through
            // errorCallback but returns nothing, so the next line repeats the condition to stop
            // before sending.
            _addDefaultValues(msg, errorCallback);
            if (ReferenceEquals(ProfilesService.CurrentProfile, null) || String.IsNullOrEmpty(ProfilesService.CurrentProfile.id))
                return;
            Create(msg, _constructCreateMessageCallback(callback), errorCallback);
        }

        public void Create(string destination, string body, Action<Belvinia.Entities.Message> callback,
                            Action<Exception> errorCallback = null)
        {
            // Destination and body must both be non-empty; the first failing check reports through
            // errorCallback and ends the call.
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(destination, "destination", errorCallback))
                return;

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(body, "body", errorCallback))
                return;

            Belvinia.Entities.Message msg = new Belvinia.Entities.Message();

            msg.destination = destination;
            msg.body = body;

            _addDefaultValues(msg, errorCallback);
            if (ReferenceEquals(ProfilesService.CurrentProfile, null) || String.IsNullOrEmpty(ProfilesService.CurrentProfile.id))
                return;
            Create(msg, _constructCreateMessageCallback(callback), errorCallback);
        }

        public void GetMyMessages(Action<Belvinia.Entities.Message[]> callback, Action<Exception> errorCallback = null,
                                   bool includeBroadcast = true)
        {
            Belvinia.Entities.AbstractProfile currentProfile = ProfilesService.CurrentProfile;
            if (ReferenceEquals(currentProfile, null))
            {
                CallbackTools.NotifyError(new InvalidSDKUsageException("Profile not selected"), errorCallback);
                return;
            }

            // After the null return above, this only rejects an empty profile id.
            if (!ReferenceEquals(currentProfile, null) && !ValidatorTools.StringArgumentIsNotNullOrEmpty(currentProfile.id, " profile's id", errorCallback))
                return;

            Criteria criteria = new Criteria();

            // Restricts results to messages addressed to the current profile; includeBroadcast is
            // passed on to Get to decide whether broadcasts are added.
            criteria.Filters["destination"] =
                new Criteria.Filter { Value = ProfilesService.CurrentProfile.id };

            Get(criteria, callback, errorCallback, includeBroadcast);
        }

        public void Get(Criteria criteria, Action<Belvinia.Entities.Message[]> callback,
                         Action<Exception> errorCallback = null,
                         bool includeBroadcast = true)
        {
            // Writes into the caller's criteria, overwriting any application_id filter, so a
            // reused Criteria object keeps both added filters.
            criteria.Filters["application_id"] = new Criteria.Filter{ Value = Settings.ApplicationID };
            criteria.Filters.AddSimpleValueFilter("include_broadcast", includeBroadcast);

            // Delegates to the inherited string-based Get and turns the response text into a
            // Message array for the caller.
            Get(criteria, delegate(string text)
                {
                    callback(Belvinia.Entities.EntityFactory<Belvinia.Entities.Message>.CreateArray(text));
                }, errorCallback);
        }

        public void ReceiveAttachment(Belvinia.Entities.Message msg, string profileId, Action callback,
                                      Action<Exception> errorCallback, string inventoryName = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(msg, "message", errorCallback))
                return;

            // Only the id and application_id are taken from the message; the claiming profile
            // comes from the caller.
            string id = msg.id;
            string applicationId = msg.application_id;

            ReceiveAttachment(id, profileId, applicationId, callback, errorCallback, inventoryName);
        }

        public void ReceiveAttachment(string id, string profileId, string applicationId, Action callback,
                                      Action<Exception> errorCallback, string inventoryName = null)
        {
            // All three ids must be valid UUIDs, checked in this order; the first failure is
            // reported and nothing is sent.
            if (!ValidatorTools.StringIsValidUUID(id, "id", errorCallback))
                return;

            if (!ValidatorTools.StringIsValidUUID(profileId, "profile id", errorCallback))
                return;

            if (!ValidatorTools.StringIsValidUUID(applicationId, "application id", errorCallback))
                return;

            // Each attachUrlParameter call extends the path built so far: application id first,
            // then message id, then the "claim" segment.
            string uri = attachUrlParameter(applicationId, BaseServiceUri);
            uri = attachUrlParameter(id, uri);
            uri = attachUrlParameter("claim", uri);

            Dictionary<string, object> dict = new Dictionary<string, object> {
                { "profile_id", profileId }
            };

            // inventory_name is sent only when non-empty; otherwise the body holds just
            // profile_id.
            if (!String.IsNullOrEmpty(inventoryName))
            {
                dict["inventory_name"] = inventoryName;
            }

            string postBody = JSONConverter.ToJSON(dict);

            // The POST result goes through _processEditResponse, which decides between callback
            // and errorCallback.
            PerformRequest(uri, HTTPMethods.Post,
                           delegate(Request.IRequest request, Request.IResponse response)
                           {
                               _processEditResponse(request, response, callback, errorCallback);
                           },
                           errorCallback,
                           null,
                           postBody,
                           false
                           );
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Returns null when the caller passed no callback, so the inherited Create gets no success
        /// handler; otherwise the handler parses the response text into a Message.
        /// </summary>
        protected Action<string> _constructCreateMessageCallback(Action<Belvinia.Entities.Message> callback)
        {
            Action<string> innerCallback = null;

            if (callback != null)
            {
                innerCallback = (string text) =>
                    {
                        Entities.Message msg = Belvinia.Entities.EntityFactory<Belvinia.Entities.Message>.Create(text);

                        if (callback != null)
                        {
                            callback(msg);
                        }
                    };
            }

            return innerCallback;
        }

        /// <summary>
        /// Only fills application_id and sender; if the profile is missing or has an empty id, msg
        /// is left unchanged and the error goes to errorCallback.
        /// </summary>
        void _addDefaultValues(Belvinia.Entities.Message msg, Action<Exception> errorCallback)
        {
            Belvinia.Entities.AbstractProfile currentProfile = ProfilesService.CurrentProfile;

            if (!ValidatorTools.ArgumentIsNotNull(currentProfile, "CurrentProfile", errorCallback, true, "CurrentProfile not set in ProfilesService"))
                return;

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(currentProfile.id, "profile id", errorCallback))
                return;

            msg.application_id = Settings.ApplicationID;
            msg.sender = currentProfile.id;
        }

        #endregion
    }
}
