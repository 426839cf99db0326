/*
 * Handles topics of the current application: it lists topics, subscribes and unsubscribes the
 * current profile, changes per-device push subscriptions and reads the profile's subscribed topic
 * IDs. It takes application_id from the session held by SessionsService and the profile from
 * ProfilesService, so a login and a current profile must exist first. Every request method
 * validates before sending and returns without a request when a check fails. The three edit
 * methods build their URL from topics, application ID, topic ID and subscribers, and pass replies
 * to _processEditResponse.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using Belvinia.Entities;
using Belvinia.Request;

namespace Belvinia.Services
{
    public class TopicsService : PlayliveService, ITopicsService
    {
        #region fields
        private static ITopicsService _instance = null;

        #endregion

        #region constructors
        /// <summary>
        /// Captures the shared ProfilesService and SessionsService instances at construction. A
        /// later ResetInstance on those services does not update the references held here.
        /// </summary>
        public TopicsService() : base()
        {
            this.ProfilesService = Services.ProfilesService.Instance;
            this.SessionsService = Services.SessionsService.Instance;
        }
        #endregion

        #region properties
        public static ITopicsService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TopicsService();
                }
                return _instance;
            }
        }

        public static void ResetInstance()
        {
            _instance = null;
        }

        /// <summary>
        /// Settable, so a different profiles service can replace the one bound in the constructor.
        /// </summary>
        public IProfilesService ProfilesService
        {
            get;
            set;
        }
        #endregion

        #region implementation of ITopicsService
        protected override string BaseServiceUri { get { return "topics"; } }

        /// <summary>
        /// Adds an application_id filter from the current session into the caller's own Criteria
        /// object, so reusing that object carries the filter along. callback defaults to null but
        /// is invoked unconditionally when the response arrives, so callers must pass one.
        /// </summary>
        public void Get(
            Criteria criteria,
            Action<Entities.Topic[]> callback = null,
            Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(criteria, "criteria", errorCallback, true))
            {
                return;
            }
            if (!checkSession(errorCallback, true))
            {
                return;
            }
            string appID = this.SessionsService.CurrentSession.application_id;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(appID, "session's application id", errorCallback, true))
            {
                return;
            }

            criteria.Filters.AddSimpleValueFilter("application_id", appID);
            Get(criteria, (text) =>
            {
                callback(EntityFactory<Topic>.CreateArray(text));
            }, errorCallback);
        }

        /// <summary>
        /// Posts a Subscriber holding the current profile id. push_properties is assigned only when
        /// pushProperties is non-null, and the body is serialized with ToJSONSkipNulls.
        /// </summary>
        public void Subscribe(
            string topicId,
            PushSettings pushProperties = null,
            Action callback = null,
            Action<Exception> errorCallback = null)
        {
            if (!areParametersValid(topicId, errorCallback))
            {
                return;
            }

            Belvinia.Entities.Subscriber relation = new Belvinia.Entities.Subscriber();
            relation.profile_id = this.ProfilesService.CurrentProfile.id;
            if (pushProperties != null)
            {
                relation.push_properties = pushProperties;
            }

            string url = createSubscribersEndpointUrl(this.SessionsService.CurrentSession.application_id, topicId);

            string jsonString = relation.ToJSONSkipNulls();

            PerformRequest(url,
                HTTPMethods.Post,
                (req, resp) =>
                {
                    _processEditResponse(req, resp, callback, errorCallback);
                },
                errorCallback: errorCallback,
                body: jsonString);
        }

        /// <summary>
        /// Sends DELETE to the subscribers URL with the current profile id appended as one more
        /// segment. The body is serialized from a dictionary that has a push_properties entry only
        /// when pushProperties is given, and is otherwise empty.
        /// </summary>
        public void Unsubscribe(
            string topicId,
            PushSettings pushProperties = null,
            Action callback = null,
            Action<Exception> errorCallback = null)
        {

            if (!areParametersValid(topicId, errorCallback))
            {
                return;
            }
            string url = createSubscribersEndpointUrl(this.SessionsService.CurrentSession.application_id, topicId);

            url = attachUrlParameter(this.ProfilesService.CurrentProfile.id, url);

            Dictionary<string, object> postRequestData = new Dictionary<string, object>();

            if (pushProperties != null)
            {
                postRequestData["push_properties"] = pushProperties;
            }

            string jsonString = JSONConverter.ToJSON(postRequestData);

            PerformRequest(url,
                HTTPMethods.Delete,
                (req, resp) =>
                {
                    _processEditResponse(req, resp, callback, errorCallback);
                },
                errorCallback: errorCallback,
                body: jsonString);
        }

        /// <summary>
        /// PUTs a Subscriber whose push_properties maps "subscribe" and/or "unsubscribe" to the
        /// device array already serialized as a JSON string. The device lists therefore travel as
        /// strings nested inside the body. For example (null, empty array) is rejected with
        /// "Nothing to modify", while (one device, null) is sent.
        /// </summary>
        public void ModifySubscription(
            string topicId,
            PushSettings[] devicesToSubscribe = null,
            PushSettings[] devicesToUnsubscribe = null,
            Action callback = null,
            Action<Exception> errorCallback = null)
        {

            if (!areParametersValid(topicId, errorCallback))
            {
                return;
            }
            string url = createSubscribersEndpointUrl(this.SessionsService.CurrentSession.application_id, topicId);

            if (!isPushSettingsConfigurationValid(devicesToSubscribe, devicesToUnsubscribe))
            {
                Exception ex = new InvalidOperationException("Nothing to modify", "Provided data does not contain any devices to subscrice/unsubscribe");
                CallbackTools.NotifyError(ex, errorCallback);
                return;
            }

            Belvinia.Entities.Subscriber relation = new Belvinia.Entities.Subscriber();
            relation.profile_id = this.ProfilesService.CurrentProfile.id;
            relation.push_properties = new Dictionary<string, string>();

            if (devicesToSubscribe != null)
            {
                string serializedDevicesToSubscribe = JSONConverter.ToJSON(devicesToSubscribe);
                relation.push_properties.Add("subscribe", serializedDevicesToSubscribe);
            }
            if (devicesToUnsubscribe != null)
            {
                string serializedDevicesToSubscribe = JSONConverter.ToJSON(devicesToUnsubscribe);
                relation.push_properties.Add("unsubscribe", serializedDevicesToSubscribe);
            }



            string jsonString = JSONConverter.ToJSON(relation);

            PerformRequest(url,
                HTTPMethods.Put,
                (req, resp) =>
                {
                    _processEditResponse(req, resp, callback, errorCallback);
                },
                errorCallback: errorCallback,
                body: jsonString);
        }

        /// <summary>
        /// Requests /profiles, then the application ID, the profile ID and topics as further
        /// segments. It needs a session, a current profile and non-empty IDs, and every failure
        /// goes to errorCallback.
        /// </summary>
        public void GetMySubscribedTopics(
            Action<string[]> callback,
            Action<System.Exception> errorCallback = null)
        {
            if (!checkSession(errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.ArgumentIsNotNull(this.ProfilesService.CurrentProfile, "current profile", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(this.ProfilesService.CurrentProfile.id, "profileID", errorCallback))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(this.SessionsService.CurrentSession.application_id, "applicationID", errorCallback))
            {
                return;
            }


            string url = "/profiles";
            url = attachUrlParameter(this.SessionsService.CurrentSession.application_id, url);
            url = attachUrlParameter(this.ProfilesService.CurrentProfile.id, url);
            url = attachUrlParameter("topics", url);

            PerformRequest(url, HTTPMethods.Get,
                (req, resp) =>
                {
                    // The body is parsed and taken as a list. Each element is cast with "as
                    // string", so an element that is not a string becomes a null entry, and the
                    // result keeps the list's length.
                    object subscribedTopicsJsonObject = JSONConverter.ToObject(resp.BodyAsText);
                    var topicsList = subscribedTopicsJsonObject as List<object>;

                    string[] resultTopics = new string[topicsList.Count];
                    for (int i = 0; i < topicsList.Count; i++)
                    {
                        resultTopics[i] = topicsList[i] as string;
                    }

                    callback(resultTopics);
                },
                errorCallback: errorCallback);
        }

        #endregion

        /// <summary>
        /// True only when at least one list has an element. The checks run in order: both null
        /// gives false, a non-empty subscribe list gives true, a non-empty unsubscribe list gives
        /// true, and both null-or-empty gives false.
        /// </summary>
        private bool isPushSettingsConfigurationValid(PushSettings[] devicesToSubscribe, PushSettings[] devicesToUnsubscribe)
        {
            if (devicesToSubscribe == null && devicesToUnsubscribe == null)
            {
                return false;
            }

            if (devicesToSubscribe != null && devicesToSubscribe.Length > 0)
            {
                return true;
            }

            if (devicesToUnsubscribe != null && devicesToUnsubscribe.Length > 0)
            {
                return true;
            }

            if ((devicesToSubscribe == null || devicesToSubscribe.Length == 0) && (devicesToUnsubscribe == null || devicesToUnsubscribe.Length == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shared precondition of the three edit methods. It checks, in this order, the session,
        /// its application id, the topic id, the current profile and the profile id, and stops at
        /// the first failing check.
        /// </summary>
        private bool areParametersValid(string topicId, Action<Exception> errorCallback)
        {
            if (!checkSession(errorCallback, true))
            {
                return false;
            }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(this.SessionsService.CurrentSession.application_id, "session's application id", errorCallback, true))
            {
                return false;
            }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(topicId, "topic id", errorCallback, true))
            {
                return false;
            }
            if (!ValidatorTools.ArgumentIsNotNull(this.ProfilesService.CurrentProfile, "current profile", errorCallback, true))
            {
                return false;
            }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(this.ProfilesService.CurrentProfile.id, "profile's id", errorCallback, true))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For applicationId "app" and topicId "t1" it appends the segments app, t1 and
        /// subscribers, in that order, to the topics base path.
        /// </summary>
        protected string createSubscribersEndpointUrl(string applicationId, string topicId)
        {
            string url = BaseServiceUri;
            url = attachUrlParameter(applicationId, url);
            url = attachUrlParameter(topicId, url);
            url = attachUrlParameter("subscribers", url);

            return url;
        }
    }
}
