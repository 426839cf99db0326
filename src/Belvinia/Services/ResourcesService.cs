/*
 * Reads resources from the "resources" endpoint, either through filter criteria or by application
 * id and label in the URL path. Criteria-based reads get application_id and resource_type filters
 * from _addRequiredBaseFilters, plus a version query parameter taken from the argument or from
 * Settings.GameVersion. Label-based reads put the application id and label in the path and send a
 * version only when one is passed. Responses pass through an override of _processResponseAsText,
 * which turns a 303 redirect into a one-item file handler JSON array so that the usual
 * EntityFactory parsing still applies. Single-item variants call the array methods and report
 * UndefinedObjectException when nothing comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using Belvinia.Request;
using Belvinia.Entities;
using RSG;
using UnityEngine;

namespace Belvinia.Services
{
    public class ResourcesService : PlayliveService, IResourcesService
    {
        /// <summary>
        /// Shared instance, built on first Instance access and cleared by ResetInstance.
        /// </summary>
        private static IResourcesService _instance;

        public ResourcesService()
        {
            SessionsService = Belvinia.Services.SessionsService.Instance;
        }

        public static IResourcesService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ResourcesService();
                }
                return _instance;
            }
        }

        public static void ResetInstance()
        {
            _instance = null;
        }

        protected override string BaseServiceUri
        {
            get
            {
                return "resources";
            }
        }

        public void Get<TResource>(Criteria criteria, Action<TResource[]> callback, Action<Exception> errorCallback = null, 
            bool includeSubclasses = false, int? version = null, bool strict = false) where TResource : Resource, new()
        {
            // Returns null when criteria is null or there is no session, and the method then stops
            // without a request. Extra filters are added to the caller's own criteria object.
            criteria = _addRequiredBaseFilters<TResource>(criteria, errorCallback);
            if (criteria == null) return;
            
            if (includeSubclasses) { criteria.Filters.AddSimpleValueFilter("include_subclasses", true); }

            var additionalQueryParameters = new List<string>();

            // An explicit version wins; otherwise Settings.GameVersion is used when it is 0 or
            // more. Either way any "version" filter is removed, so the version goes only as a
            // query parameter. Example: version null with GameVersion 4 sends "version=4"; version
            // 7 sends "version=7" whatever GameVersion is; null with GameVersion -1 sends no
            // version and keeps any version filter.
            if (version != null)
            {
                criteria.Filters.Remove("version");
                additionalQueryParameters.Add(string.Format("version={0}", version.ToString()));
            }
            else if (Settings.GameVersion > -1)
            {
                criteria.Filters.Remove("version");
                additionalQueryParameters.Add(string.Format("version={0}", Settings.GameVersion.ToString()));
            }

            // strict is sent only when true.
            if (strict) additionalQueryParameters.Add("strict=true");

            Get(criteria,
                (text) => {
                    callback(EntityFactory<TResource>.CreateArray(text));
                }, errorCallback, true, additionalQueryParameters
            );
        }

        public void GetSingle<TResource>(Criteria criteria, Action<TResource> callback, Action<Exception> errorCallback = null, 
            int? version = null, bool strict = false) where TResource : Resource, new()
        {
            // Requests resources without subclasses and hands only the first one to callback; a
            // null or empty result goes to errorCallback as UndefinedObjectException.
            this.Get<TResource>(criteria, (resources) => {
                if (resources == null || resources.Length == 0)
                    CallbackTools.NotifyError(new UndefinedObjectException("Resource not found"), errorCallback);
                else
                    callback(resources[0]);
            }, errorCallback, false, version, strict);
        }

        public void GetByLabel<TResource>(string label, Action<TResource[]> callback, Action<Exception> errorCallback = null, 
            int? version = null, bool strict = false) where TResource : Resource, new()
        {
            string appId = null;
            // Prefers the application id of the current session; if GetCurrentApplicationId throws
            // InvalidOperationException, a log line is written and Settings.ApplicationID is used
            // instead.
            try
            {
                appId = GetCurrentApplicationId();
            }
            catch (InvalidOperationException)
            {
                //fallback to original way
                Debug.Log("Not logged in using application id from settings.");
                appId = Settings.ApplicationID;
            }
            GetByLabel(label, appId, callback, errorCallback, version, strict);
        }

        public void GetByLabel<TResource>(string label, string applicationId, Action<TResource[]> callback, Action<Exception> errorCallback = null, 
            int? version = null, bool strict = false)  where TResource : Resource, new()
        {
            // The checks run in order and the first failure ends the call; the application id must
            // be a valid UUID, including one taken from settings.
            if (!ValidatorTools.StringIsValidUUID(applicationId, "application id", errorCallback)) return;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(label, "resource label", errorCallback)) return;
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;

            var baseUri = BaseServiceUri;

            // attach the application and label to the request
            baseUri = attachUrlParameter(applicationId, baseUri);
            // The application id segment goes first, then the label.
            baseUri = attachUrlParameter(label, baseUri);

            // Unlike Get, there is no fallback to Settings.GameVersion here, and strict is sent
            // only together with an explicit version; with version null, strict has no effect.
            if (version != null) baseUri = attachQueryString(new Dictionary<string, object>() { { "version", version.Value }, { "strict", strict } }, baseUri);

            Action<string> strCallback = (string json) =>
            {
                TResource[] resources = EntityFactory<TResource>.CreateArray(json);
                callback(resources);
            };

            // make a request
            PerformRequest(baseUri, HTTPMethods.Get, 
                (IRequest request, IResponse response) =>
                {
                    // Goes through this class's _processResponseAsText override, so a 303 redirect
                    // reaches strCallback as a one-item file handler array.
                    _processResponseAsText(request, response, strCallback, errorCallback);
                }, errorCallback);
        }

        public void GetSingleByLabel<TResource>(string label, Action<TResource> callback, Action<Exception> errorCallback = null, int? version = null, bool strict = false) where TResource : Resource, new()
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;

            GetByLabel<TResource>(label, (TResource[] resources) =>
            {
                // An empty result is reported as UndefinedObjectException; otherwise only the
                // first resource is passed on.
                if (resources.Length == 0)
                {
                    var exception = new UndefinedObjectException("Requested resource was not found");
                    CallbackTools.NotifyError(exception, errorCallback);
                }
                else
                {
                    callback(resources[0]);
                }
            }, errorCallback, version, strict);
        }

        public void GetVersions(string label, Action<double[]> callback, Action<Exception> errorCallback)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(label, "label", errorCallback)) return;

            string baseUri = BaseServiceUri;
            // The path is application id, label, then "versions". The id comes straight from
            // GetCurrentApplicationId, without the settings fallback that GetByLabel uses.
            baseUri = attachUrlParameter(GetCurrentApplicationId(), baseUri);
            baseUri = attachUrlParameter(label, baseUri);
            baseUri = attachUrlParameter("versions", baseUri);

            PerformRequest(baseUri, HTTPMethods.Get, 
                (IRequest request, IResponse response) =>
                {
                    _processResponseAsText(request, response, (text) =>
                    {
                        // The as cast yields null when the parsed value is not a double[], and
                        // callback then receives null.
                        var array = JSONConverter.ToObject(text) as double[];
                        callback(array);
                    }, errorCallback);
                }, errorCallback);
        }

        private static Criteria _createGetByLabelCriteria(string label, Action<Exception> errorCallback)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(label, "label", errorCallback)) return null;

            var criteria = new Criteria();
            criteria.Filters.AddSimpleValueFilter("label", label);
            return criteria;
        }

        protected Criteria _addRequiredBaseFilters<TResource>(Criteria criteria, Action<Exception> errorCallback = null, bool ignoreResourceType = false) where TResource : Resource, new()
        {
            // Returns null instead of criteria when criteria is null or checkSession fails; every
            // caller treats null as a signal to stop.
            if (!ValidatorTools.ArgumentIsNotNull(criteria, "criteria", errorCallback)) return null;
            if (!checkSession(errorCallback)) return null;

            // application_id comes from the session that checkSession has just checked;
            // resource_type comes from the TypeInFilter of a fresh TResource unless
            // ignoreResourceType is set.
            criteria.Filters.AddSimpleValueFilter("application_id", SessionsService.CurrentSession.application_id);
            if (!ignoreResourceType)
                criteria.Filters.AddSimpleValueFilter("resource_type", (new TResource()).TypeInFilter);
            return criteria;
        }

        protected override void _processResponseAsText(IRequest request, IResponse response, Action<string> callback, Action<Exception> errorCallback)
        {
            // A 303 response is not passed to the base handler: its location header becomes a file
            // handler that is returned to the caller as JSON text.
            if (response.StatusCode == 303u)
            {
                string location;
                bool headerExists = response.Headers.TryGetValue("location", out location);
                if (headerExists)
                {
                    var fileHandlers = new FileHandler[1];
                    fileHandlers[0] = new FileHandler();
                    fileHandlers[0].path = location;

                    // Label and mimetype come from the last path segment of the request URL, with
                    // the query string removed, split on dots. Example: ".../logo.png?version=2"
                    // gives "logo.png", so label "logo" and mimetype "png"; "data.tar.gz" gives
                    // label "data" and mimetype "tar"; a segment with no dot leaves mimetype
                    // unset.
                    var segments = request.AbsoluteURL.Split('/');
                    segments = segments[segments.Length - 1].Split('?');
                    segments = segments[0].Split('.');
                    fileHandlers[0].label = segments[0];
                    if (segments.Length > 1)
                    {
                        fileHandlers[0].mimetype = segments[1];
                    }

                    // Produces text such as [{"path":location,"label":"logo","mimetype":"png"}],
                    // omitting mimetype when it is empty, so the success callback can parse it
                    // like any resource array.
                    string fileHandlerJson = string.Format("[{{{0}{1}{2}}}]", 
                        string.Format("\"path\":\"{0}\"", fileHandlers[0].path),
                        string.Format(",\"label\":\"{0}\"", fileHandlers[0].label),
                        string.IsNullOrEmpty(fileHandlers[0].mimetype) ? string.Empty : string.Format(",\"mimetype\":\"{0}\"", fileHandlers[0].mimetype)
                    );

                    CallbackTools.NotifySuccess(fileHandlerJson, callback);
                }
                else
                {
                    // A 303 response without a location header is reported as an
                    // InternalServerError carrying status 500.
                    var exception = new InternalServerError(
                        "Unexpected response",
                        "Server responded with 303 without specifying location header",
                        500u);
                    CallbackTools.NotifyError(exception, errorCallback);
                }
            }
            else
            {
                //Default to base class implementation for other cases
                base._processResponseAsText(request, response, callback, errorCallback);
            }
        }
    }
}
