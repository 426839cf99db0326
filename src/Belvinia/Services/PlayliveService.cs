/*
 * Shared base for the HTTP services. Most calls first check their arguments and that a current
 * session with an id exists; a failure goes to the error callback and the call returns before any
 * request. Paths are built from BaseServiceUri and ID values, and requests go through the
 * inherited PerformRequest. Reply handlers pass text, a parsed count or a plain success to the
 * caller's callbacks. Create and Update record their entity arguments, and
 * pollAsyncronousCreateResult re-requests a URL on a delay until the reply is no longer pending.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using Belvinia.Entities;
using Belvinia.Request;

namespace Belvinia.Services
{
    // The generic calls put the application, entity and sub-entity ID filters of the criteria (or the session's application)
    // into the path, in a "{name}" placeholder or as the next segment; the other filters go to the query string.
    public abstract class PlayliveService : CommunicationModule, IService
    {
        #region properties

        // Relative to the server URL; may hold "{name}" placeholders.
        protected abstract string BaseServiceUri { get; }

        // The filters put into the path, in this order; an empty name disables one.
        protected virtual string DefaultDomainUrlParameter { get { return "application_id"; } }

        protected virtual string DefaultEntityUrlParameter { get { return "id"; } }

        protected virtual string DefaultSubEntityUrlParameter { get { return CommunicationModule.DISABLED_URL_PARAMETER; } }

        protected string QueueingEndpointName { get { return "queued"; } }

        /// <summary>
        /// Set once Create's argument and session checks pass and before the request goes out, so
        /// it holds the entity even when the request fails.
        /// </summary>
        public DictionaryBasedEntity LastCreateCallEntityArgument { get; protected set; }

        /// <summary>
        /// Set by the entity overload of Update right after its null check, so it changes even when
        /// the later id or session check stops the call.
        /// </summary>
        public DictionaryBasedEntity LastUpdateCallEntityArgument { get; protected set; }

        #endregion

        #region IService implementation

        /// <summary>
        /// ignoredFields starts empty and is passed through the path-building steps. It then goes
        /// to attachQueryString together with any customQSParameters.
        /// </summary>
        public virtual void Get(Criteria criteria, Action<string> callback, Action<Exception> errorCallback = null,
            bool isSessionRequired = true, IEnumerable<string> customQSParameters = null)
        {
            // A null criteria, or a missing session when one is required, goes to errorCallback
            // and nothing is sent.
            if (!ValidatorTools.ArgumentIsNotNull(criteria, "criteria", errorCallback)) return;
            if (!this.checkSession(errorCallback, isSessionRequired)) return;

            var ignoredFields = new List<string>();
            string uri = this.createCriteriaURI(criteria.Filters, ignoredFields);
            uri = this.attachQueryString(criteria, ignoredFields, uri, customQSParameters);

            this.PerformRequest(uri, HTTPMethods.Get,
                (request, response) => this._processResponseAsText(request, response, callback, errorCallback),
                errorCallback);
        }

        /// <summary>
        /// Returns the body text. validateSession set to false skips the session check, and
        /// isFullURL is passed straight to PerformRequest.
        /// </summary>
        public void Get(string uri, Action<string> callback, Action<Exception> errorCallback = null, bool isFullURL = false,
            bool validateSession = true)
        {
            if (validateSession && !this.checkSession(errorCallback)) return;

            this.PerformRequest(uri, HTTPMethods.Get,
                (request, response) => this._processResponseAsText(request, response, callback, errorCallback),
                errorCallback, null, null, isFullURL);
        }

        /// <summary>
        /// The IService form always checks the session.
        /// </summary>
        void IService.Get(string uri, Action<string> callback, Action<Exception> errorCallback, bool isFullURL)
        {
            this.Get(uri, callback, errorCallback, isFullURL, true);
        }

        /// <summary>
        /// Also returns the reply headers, and this overload checks no session at all.
        /// </summary>
        public void Get(string uri, Action<string, HeaderCollection> callback, Action<Exception> errorCallback = null, bool isFullURL = false)
        {
            this.PerformRequest(uri, HTTPMethods.Get,
                (request, response) => this._processResponseAsTextAndHeaders(request, response, callback, errorCallback),
                errorCallback, null, null, isFullURL);
        }

        public virtual void Count(Criteria criteria, Action<uint> callback, Action<Exception> errorCallback = null,
            bool isSessionRequired = true, IEnumerable<string> customQSParameters = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(criteria, "criteria", errorCallback)) return;
            if (!this.checkSession(errorCallback, isSessionRequired)) return;

            var ignoredFields = new List<string>();
            string uri = this.createCriteriaURI(criteria.Filters, ignoredFields);
            // The "count" segment comes after the ID path values and before the query string. The
            // reply body must be a bare unsigned number.
            uri = this.attachUrlParameter("count", uri);
            uri = this.attachQueryString(criteria, ignoredFields, uri, customQSParameters);

            this.PerformRequest(uri, HTTPMethods.Get,
                (request, response) => this._processResponseAsUint(request, response, callback, errorCallback),
                errorCallback);
        }

        /// <summary>
        /// POSTs the entity's ToJSONSkipNulls text to BaseServiceUri plus at most one extra
        /// segment; overridenCustomURLSuffixPath wins when both it and actionParameter are given.
        /// No ID values are put into the path here. arrayReceived decides whether the reply must
        /// start as a JSON array or as an object.
        /// </summary>
        public void Create(DictionaryBasedEntity entity, Action<string> callback = null, Action<Exception> errorCallback = null,
            bool isSessionRequired = true, string actionParameter = null, bool arrayReceived = false,
            string overridenCustomURLSuffixPath = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(entity, "entity", errorCallback)) return;
            if (!this.checkSession(errorCallback, isSessionRequired)) return;
            this.LastCreateCallEntityArgument = entity;

            string uri = this.BaseServiceUri;
            if (overridenCustomURLSuffixPath != null)
            {
                uri = this.attachUrlParameter(overridenCustomURLSuffixPath, uri);
            }
            else if (actionParameter != null)
            {
                uri = this.attachUrlParameter(actionParameter, uri);
            }

            this.PerformRequest(uri, HTTPMethods.Post,
                (request, response) => this._processPostResponseAsText(request, response, callback, errorCallback, arrayReceived),
                errorCallback, null, entity.ToJSONSkipNulls());
        }

        void IService.Create(DictionaryBasedEntity entity, Action<string> callback, Action<Exception> errorCallback,
            bool isSessionRequired, string actionParameter, bool arrayReceived)
        {
            this.Create(entity, callback, errorCallback, isSessionRequired, actionParameter, arrayReceived, null);
        }

        /// <summary>
        /// An empty id or a missing session ends the call through errorCallback.
        /// additionalQueryParameters are attached only when given.
        /// </summary>
        public void Delete(string id, Action callback = null, Action<Exception> errorCallback = null,
            Dictionary<string, object> additionalQueryParameters = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(id, "id", errorCallback)) return;
            if (!this.checkSession(errorCallback)) return;

            // The application ID comes from the session here. If the session has an id but no
            // application_id, GetCurrentApplicationId throws to the caller instead of calling
            // errorCallback.
            string uri = this.createEntityURI(id, null);
            if (additionalQueryParameters != null)
            {
                uri = this.attachQueryString(additionalQueryParameters, uri);
            }

            this.PerformRequest(uri, HTTPMethods.Delete,
                (request, response) => this._processEditResponse(request, response, callback, errorCallback),
                errorCallback);
        }

        // domainParameter: the application ID (by default the current session's).
        public void Update(string id, DictionaryBasedEntity updateCriteria, Action<Exception> errorCallback = null,
            string domainParameter = null, Action successCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(updateCriteria, "updateCriteria", errorCallback)) return;
            this.LastUpdateCallEntityArgument = updateCriteria;

            this.Update(id, updateCriteria.ToJSONSkipNulls(), errorCallback, domainParameter, successCallback);
        }

        /// <summary>
        /// PUTs body to the path built by createEntityURI, where a non-null domainParameter
        /// replaces the session's application ID.
        /// </summary>
        public void Update(string id, string body, Action<Exception> errorCallback = null, string domainParameter = null,
            Action successCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(id, "id", errorCallback)) return;
            if (!this.checkSession(errorCallback)) return;

            string uri = this.createEntityURI(id, domainParameter);

            this.PerformRequest(uri, HTTPMethods.Put,
                (request, response) => this._processEditResponse(request, response, successCallback, errorCallback),
                errorCallback, null, body);
        }

        /// <summary>
        /// Throws InvalidOperationException when there is no sessions service, no current session
        /// or no application_id. Callers in this class do not catch it.
        /// </summary>
        public string GetCurrentApplicationId()
        {
            var session = this.SessionsService != null ? this.SessionsService.CurrentSession : null;
            if (session == null || string.IsNullOrEmpty(session.application_id))
            {
                throw new InvalidOperationException("Not logged in", "There is no current session to take the application id from.");
            }
            return session.application_id;
        }

        /// <summary>
        /// A null error callback is passed on, and useErrorCallbackOnError keeps its default.
        /// </summary>
        IRequest IService.PerformRequest(string uri, HTTPMethods method, Action<IRequest, IResponse> callback,
            HeaderCollection customHeaders, string body, bool isFullURL, bool includeStandardHeaders)
        {
            return this.PerformRequest(uri, method, callback, null, customHeaders, body, isFullURL, includeStandardHeaders);
        }

        #endregion

        #region protected helpers

        // The sessions service needs no session to open one.
        protected bool checkSession(Action<Exception> errorCallback, bool isSessionRequired = true)
        {
            if (!isSessionRequired || ReferenceEquals(this.SessionsService, this))
            {
                return true;
            }
            // Fails when the sessions service, the session or its id is missing, and reports
            // InvalidSDKUsageException to errorCallback. A false result tells the caller to return
            // without sending a request.
            var session = this.SessionsService != null ? this.SessionsService.CurrentSession : null;
            if (session == null || string.IsNullOrEmpty(session.id))
            {
                CallbackTools.NotifyError(new InvalidSDKUsageException("No current session: log in first."), errorCallback);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adapts a typed callback for the text handlers. When a callback is present,
        /// EntityFactory&lt;T&gt;.Create parses the text as one JSON object. A reply of any other
        /// shape throws ProtocolBrokenException inside the response handler.
        /// </summary>
        protected Action<string> convertToStringCallback<T>(Action<T> callback) where T : DictionaryBasedEntity, new()
        {
            return (text) =>
            {
                if (callback != null)
                {
                    callback(EntityFactory<T>.Create(text));
                }
            };
        }

        protected void _processPostResponseAsText(IRequest request, IResponse response, Action<string> callback,
            Action<Exception> errorCallback, bool arrayReceived)
        {
            this._processResponseAsText(request, response, (text) =>
            {
                // Only the first non-blank character decides. A reply starting with "[" is
                // accepted only when arrayReceived is true, and anything else only when it is
                // false; e.g. "{...}" with arrayReceived true is reported as
                // ProtocolBrokenException.
                if (text.TrimStart().StartsWith("[") != arrayReceived)
                {
                    CallbackTools.NotifyError(new ProtocolBrokenException(
                        arrayReceived ? "A JSON array was expected" : "A JSON object was expected", text), errorCallback);
                    return;
                }
                CallbackTools.NotifySuccess(text, callback);
            }, errorCallback);
        }

        /// <summary>
        /// Status and body are not inspected, so any reply that reaches this handler counts as
        /// success.
        /// </summary>
        protected void _processEditResponse(IRequest request, IResponse response, Action callback, Action<Exception> errorCallback)
        {
            CallbackTools.Call(callback);
        }

        protected void _processResponseAsUint(IRequest request, IResponse response, Action<uint> callback, Action<Exception> errorCallback)
        {
            uint count;
            string text = response.BodyAsText;
            // The status code is not examined. The body is trimmed and parsed as a uint: " 42\n"
            // gives 42, while null or empty text, "-1", "4.5" or anything above 4294967295 is
            // reported with the body as detail.
            if (text == null || !uint.TryParse(text.Trim(), out count))
            {
                CallbackTools.NotifyError(new ProtocolBrokenException("A count was expected", text), errorCallback);
                return;
            }
            CallbackTools.NotifySuccess(count, callback);
        }

        /// <summary>
        /// Requests a full URL. While the reply status is 202 or 204, it schedules another request
        /// through DelayDispatcher after a random wait; any other status goes to
        /// _processResponseAsText. attempt starts at 0 and rises by one per retry, so a limit of N
        /// allows N+1 requests before ServerUnreachableException is reported. DelayDispatcher must
        /// be set before the first retry.
        /// </summary>
        protected void pollAsyncronousCreateResult(string url, Action<string> callback, Action<Exception> errorCallback, uint attempt = 0)
        {
            this.PerformRequest(url, HTTPMethods.Get, (request, response) =>
            {
                if (response.StatusCode != 202 && response.StatusCode != 204)
                {
                    this._processResponseAsText(request, response, callback, errorCallback);
                }
                else if (attempt >= CommunicationModule.ASYNC_POLL_MAX_RETRY_COUNT)
                {
                    CallbackTools.NotifyError(new ServerUnreachableException("The queued operation did not finish in time."), errorCallback);
                }
                else
                {
                    this.DelayDispatcher.DispatchLater(_getAsyncRandomWaitInterval(),
                        () => this.pollAsyncronousCreateResult(url, callback, errorCallback, attempt + 1));
                }
            }, errorCallback, null, null, true);
        }

        #endregion

        #region private helpers

        /// <summary>
        /// Each step works on the path returned by the previous step and shares one ignoredFields
        /// list.
        /// </summary>
        private string createCriteriaURI(Criteria.FilterCollection filters, List<string> ignoredFields)
        {
            string uri = this.BaseServiceUri;
            uri = this.addUrlParameterIfExistFromFiltersOrCurrentSession(filters, ignoredFields, this.DefaultDomainUrlParameter, uri);
            uri = this.addUrlParameterIfExistFromFiltersOrCurrentSession(filters, ignoredFields, this.DefaultEntityUrlParameter, uri);
            uri = this.addUrlParameterIfExistFromFiltersOrCurrentSession(filters, ignoredFields, this.DefaultSubEntityUrlParameter, uri);
            return uri;
        }

        /// <summary>
        /// Unlike createCriteriaURI, this reads no filters and skips the sub-entity parameter. For
        /// example, with the default names, id "42" and a session application "A", A is attached
        /// under application_id and 42 under id. A null or empty domain name leaves the application
        /// ID out and never calls GetCurrentApplicationId.
        /// </summary>
        private string createEntityURI(string id, string applicationId)
        {
            string uri = this.BaseServiceUri;
            if (!string.IsNullOrEmpty(this.DefaultDomainUrlParameter))
            {
                uri = this.attachUrlParameter(applicationId ?? this.GetCurrentApplicationId(), this.DefaultDomainUrlParameter, uri);
            }
            return this.attachUrlParameter(id, this.DefaultEntityUrlParameter, uri);
        }

        #endregion
    }
}
