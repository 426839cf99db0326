/*
 * Wraps the "relations" endpoint for reading, creating, updating and deleting relation elements,
 * using the request helpers inherited from PlayliveService. Each public method checks its
 * arguments (and, for most, the session) and returns without sending a request when a check fails.
 * Otherwise it builds criteria or a URL and hands the raw response text to EntityFactory, which
 * turns it into typed elements. Single and bulk creation both end in the non-generic Create, which
 * serializes an entity and posts it. Bulk creation first folds all elements into one
 * RelationImport and posts that with the "bulk" action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using Belvinia.Request;
using Belvinia.Entities;
using RSG;
using UnityEngine;

namespace Belvinia.Services
{
    public class RelationsService : PlayliveService, IRelationsService
    {
        /// <summary>
        /// Shared instance returned by Instance; it is built on first access and dropped again by
        /// ResetInstance.
        /// </summary>
        private static IRelationsService _instance;

        public RelationsService()
        {
            // Read once per instance, so a different SessionsService.Instance is only picked up
            // after ResetInstance forces a new RelationsService.
            SessionsService = Belvinia.Services.SessionsService.Instance;
        }

        public static IRelationsService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RelationsService();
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
                return "relations";
            }
        }

        protected override string DefaultDomainUrlParameter
        {
            get
            {
                // The domain URL parameter is marked disabled for this service, while the entity
                // parameter below is relation_id.
                return CommunicationModule.DISABLED_URL_PARAMETER;
            }
        }

        protected override string DefaultEntityUrlParameter
        {
            get
            {
                return "relation_id";
            }
        }

        public void Get<TRelationElement>(string relation_id, Action<TRelationElement[]> callback, Action<Exception> errorCallback = null) where TRelationElement : RelationElement, new()
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(relation_id, "relation_id", errorCallback)) return;
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;
            if (!checkSession(errorCallback)) return;

            var criteria = new Criteria();
            // The relation_id filter selects the relation; the response text is parsed as an array
            // of TRelationElement and passed to callback in one call.
            criteria.Filters.AddSimpleValueFilter("relation_id", relation_id);

            Get(criteria,
                (string responseText) =>
                {
                    callback(EntityFactory<TRelationElement>.CreateArray(responseText));
                }, errorCallback
            );
        }

        public void Create<TRelationElement>(TRelationElement element, Action<TRelationElement> callback = null, Action<Exception> errorCallback = null) where TRelationElement : RelationElement, new()
        {
            if (!ValidatorTools.ArgumentIsNotNull(element, "element", errorCallback)) return;

            // Null when no callback is given, so Create then receives a null success callback.
            var finalCallback = _constructCreateRelationCallback(callback);

            //need to form into a relation based element
            element.relation_type = element.TypeInFilter;

            // relation_type is copied from TypeInFilter just before this call because Create
            // serializes the entity, so the type must already be set when the JSON is built.
            Create(element, finalCallback, errorCallback);
        }

        public void Create(DictionaryBasedEntity entity, Action<string> callback = null, Action<Exception> errorCallback = null, bool isSessionRequired = true, string actionParameter = null, bool arrayReceived = false)
        {
            if (!ValidatorTools.ArgumentIsNotNull(entity, "entity", errorCallback)) return;
            if (!checkSession(errorCallback, isSessionRequired)) return;
            // Stores the entity in the inherited LastCreateCallEntityArgument before any request
            // is sent.
            LastCreateCallEntityArgument = entity;

            // Null fields are left out of the posted JSON.
            var JSONToSend = entity.ToJSONSkipNulls();
            
            var baseUri = BaseServiceUri;
            // An action such as "bulk" from CreateMultiple is attached as an extra URL parameter
            // after the base URI.
            if (actionParameter != null)
                baseUri = attachUrlParameter(actionParameter, baseUri);

            var headers = new HeaderCollection();
            if (entity is RelationElement)
            {
                RelationElement relation = entity as RelationElement;
                // Only relations of type LVL3Progress or LVL2Progress get a Belvinia-Request-Id
                // header, whose value is the element_id; every other entity is sent with an empty
                // header collection.
                if (relation.relation_type == "LVL3Progress" || relation.relation_type == "LVL2Progress")
                {
                    headers.Add("Belvinia-Request-Id", (entity as RelationElement).element_id);
                }
            }
            PerformRequest(baseUri, HTTPMethods.Post,
                (IRequest request, IResponse response) =>
                {
                    // arrayReceived is passed through unchanged; CreateMultiple sets it to true
                    // because its callback parses an array.
                    _processPostResponseAsText(request, response, callback, errorCallback, arrayReceived);
                }, errorCallback, headers, JSONToSend);
        }

        public void CreateMultiple<TRelationElement>(IEnumerable<TRelationElement> elements, Action<TRelationElement[]> callback = null, Action<Exception> errorCallback = null) where TRelationElement : RelationElement, new()
        {
            // Rejecting an empty sequence here guarantees that the import builder sees at least
            // one element, which it needs for relation_type and relation_id.
            if (!ValidatorTools.EnumerableArgumentIsNotNullOrEmpty(elements, "elements", errorCallback)) return;

            var finalCallback = _constructCreateMultipleRelationCallback(callback);

            var import = _constructImportFromRelationElements(elements);

            // The whole batch is one POST with the "bulk" action, and its response is parsed as an
            // array of TRelationElement.
            Create(import, finalCallback, errorCallback, actionParameter: "bulk", arrayReceived: true);
        }

        public void Update<TRelationElement>(string relation_id, string element_id, int? ord, TRelationElement update, Action<Exception> errorCallback, Action callback)
            where TRelationElement : RelationElement, new()
        {
            // validate properties if needed
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(relation_id, "relation_id", errorCallback)) return;
            // element_id and ord are optional and only become query parameters when present. In
            // this signature errorCallback comes before callback.
            if (!ValidatorTools.ArgumentIsNotNull(update, "update criteria", errorCallback)) return;
            
            var baseUri = BaseServiceUri;

            var additionalParameters = new Dictionary<string, object>();
            // Validated with a null error callback, so an empty element_id is left out of the
            // query rather than reported.
            if (ValidatorTools.StringArgumentIsNotNullOrEmpty(element_id, "element_id", null, false))
            {
                additionalParameters["element_id"] = element_id;
            }
            if (ord.HasValue)
            {
                additionalParameters["ord"] = ord.Value;
            }
            // Example: element_id "e1" and ord 2 give query parameters element_id=e1 and ord=2;
            // with neither, the base URI is used as is.
            baseUri = attachQueryString(additionalParameters, baseUri);

            // The caller's update object is changed here: its relation_id is overwritten with the
            // argument before serialization.
            update.relation_id = relation_id;
            // Unlike Create, the body is built with JSONConverter.ToJSON rather than
            // ToJSONSkipNulls.
            PerformRequest(baseUri, HTTPMethods.Put,
                (IRequest request, IResponse response) =>
                {
                    _processEditResponse(request, response, callback, errorCallback);
                }, errorCallback, null, JSONConverter.ToJSON(update));
        }

        public void DeleteElement(string relation_id, string element_id, Action callback = null, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(relation_id, "relation_id", errorCallback)) return;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(element_id, "element_id", errorCallback)) return;

            var additionalParameters = new Dictionary<string, object>();
            // The element to remove is sent as an element_id query parameter next to the
            // relation_id given to the inherited Delete.
            additionalParameters.Add("element_id", element_id);

            Delete(relation_id, callback, errorCallback, additionalParameters);
        }

        public void DeleteRelation(string relation_id, Action callback = null, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(relation_id, "relation_id", errorCallback)) return;
            // Same inherited Delete call as DeleteElement, but without any element_id query
            // parameter.
            Delete(relation_id, callback, errorCallback);
        }

        private Action<string> _constructCreateRelationCallback<TRelationElement>(Action<TRelationElement> callback) where TRelationElement : RelationElement, new()
        {
            // Adapts a typed callback to the text callback that Create expects by parsing one
            // TRelationElement from the response; returns null when callback is null.
            Action<string> finalCallback = null;
            if (callback != null)
            {
                finalCallback = (string text) =>
                {
                    var element = EntityFactory<TRelationElement>.Create(text, false);
                    if (callback != null)
                        callback(element);
                };
            }
            return finalCallback;
        }

        private Action<string> _constructCreateMultipleRelationCallback<TRelationElement>(Action<TRelationElement[]> callback) where TRelationElement : RelationElement, new()
        {
            // Same as the single-element adapter, but the response is parsed into an array.
            Action<string> finalCallback = null;
            if (callback != null)
            {
                finalCallback = (string text) =>
                {
                    var elements = EntityFactory<TRelationElement>.CreateArray(text);
                    if (callback != null)
                        callback(elements);
                };
            }
            return finalCallback;
        }

        private RelationImport _constructImportFromRelationElements<TRelationElement>(IEnumerable<TRelationElement> elements) where TRelationElement : RelationElement, new()
        {
            // Builds one RelationImport from many elements. Element ids and non-null properties
            // maps are gathered in input order, while relation_type and relation_id come from the
            // first element only.
            var import = new RelationImport();
            var elementIds = new LinkedList<string>();
            var properties = new LinkedList<Dictionary<string, object>>();

            bool isFirst = true;
            TRelationElement firstElement = null;
            foreach (var element in elements)
            {
                //we always import as a generic element
                var genericElement = new GenericRelationElement();
                // Each element's Data is placed in a GenericRelationElement, and element_id and
                // properties are read through it.
                genericElement.Data = element.Data;

                elementIds.AddLast(genericElement.element_id);
                // Elements with null properties add nothing here, so properties can be shorter
                // than element_ids. For example, three elements where the second has no properties
                // give three ids but two property maps.
                if (genericElement.properties != null)
                    properties.AddLast(genericElement.properties);

                if (isFirst)
                {
                    firstElement = element;
                    isFirst = false;
                }
            }

            import.element_ids = elementIds.ToArray();
            import.properties = properties.ToList<Dictionary<string, object>>();
            import.relation_type = firstElement.TypeInFilter;
            import.relation_id = firstElement.relation_id;

            // firstElement is non-null here only because CreateMultiple rejects an empty sequence;
            // with no elements, reading TypeInFilter above would throw a NullReferenceException.
            return import;
        }
    }
}
