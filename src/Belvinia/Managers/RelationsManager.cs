using System;
using System.Collections.Generic;
using Belvinia.Entities;
using Belvinia.Services;

namespace Belvinia.Managers
{
    /// <summary>
    /// Event handler for callback function of <see cref="RelationsManager{TRelationElement}"/>
    /// that will be triggered when a new relation is created in the Playlive relations services providing much needed
    /// human friendly, type-specific callback handler to the callback intercepting the callback function for
    /// <see cref="RelationsManager{TRelationElement}.Add"/>so that the callback will primarily
    /// relate to where the relationship was created to support identifying the database context where the relationship
    /// has been established, which in terms provides easier interface for potential uses.
    /// </summary>
    public delegate void NewRelationCreatedEventHandler<TRelationElement> (TRelationElement element, 
                                                                           Action<TRelationElement> addCallback, 
                                                                           Action<Exception> addErrorCallback)
                                                                            where TRelationElement : RelationElement, new();

    /// <summary>
    /// Relations manager class implementing the <see cref="IRelationsManager{TRelationElement}"/> interface
    /// with Playlive framework specific <see cref="IRelationsService"/> based relation managing and synchronization.
    /// </summary>
    /// <see cref="IRelationsService"/>
    public class RelationsManager<TRelationElement> : IRelationsManager<TRelationElement> where TRelationElement : RelationElement, new()
    {
        /// <summary>
        /// Default constructor. Initializes and assigns relation service. By default <see cref="Services.RelationsService"/> 
        /// singleton instance is used
        /// </summary>
        public RelationsManager()
        {
            // Defaults to the shared service instance; assign RelationsService to substitute
            // another one.
            RelationsService = Services.RelationsService.Instance;
        }

        /// <summary>
        /// Relations service. Inherited from <see cref="IRelationsManager{TRelationElement}.RelationsService"/>.
        /// </summary>
        /// <value>
        /// An implementing instance of <see cref="IRelationsService"/> interface.
        /// </value>
        /// <see cref="IRelationsManager{TRelationElement}.RelationsService"/>
        public IRelationsService RelationsService { get; set; }

        private string relationID;

        /// <summary>
        /// Current unique identifier of relation. Inherited from <see cref="IRelationsManager{TRelationElement}.CurrentRelationID"/>.
        /// </summary>
        /// <value>
        /// The current relation identifier.
        /// </value>
        /// <see cref="IRelationsManager{TRelationElement}.CurrentRelationID"/>
        public string CurrentRelationID
        {
            get { return relationID; }
            set
            {
                // Any value failing UUID validation throws synchronously, even inside service
                // callbacks. The backing field starts as null, but once set it can only change to
                // another value that passes validation.
                if (!ValidatorTools.StringIsValidUUID(value))
                {
                    throw new InvalidSDKUsageException("Invalid relation id");
                }

                relationID = value;
            }
        }

        /// <summary>
        /// Occurs when new relation is created. An <see cref="NewRelationCreatedEventHandler{TRelationElement}"/> 
        /// event handler that will be triggered in the creation intercepting callback inheriting the
        /// <see cref="IRelationsService.Create"/> in <see cref="Add"/>.
        /// </summary>
        public event NewRelationCreatedEventHandler<TRelationElement> OnNewRelationCreated;

        /// <summary>
        /// Retrieves the relation data from Playlive Relations Service.
        /// Implementation of <see cref="IRelationsManager{TRelationElement}.Get"/>.
        /// </summary>
        /// <param name="callback">
        /// <para>
        /// Callback invoked when the Playlive service answers the request successfully.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Entities.IRelationElement[]}"/>.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback invoked if the Playlive service answers the request
        /// with an error. 
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="IRelationsManager{TRelationElement}.Get"/>
        public void Get(Action<TRelationElement[]> callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) { return; }

            // Three states: empty returns an empty array without a request; a set id is fetched
            // from the service; null invokes neither callback.
            if (CurrentRelationID == String.Empty)
            {
                // Either undefined relation-id (standalone manager) or empty (built-it manager) -> return empty list
                callback.Invoke(new TRelationElement[] { });
            }
            else if (CurrentRelationID != null)
            {
                // Valid current relation id -> return it's members or an empty list.
                RelationsService.Get <TRelationElement> (CurrentRelationID, callback,
                    // redirects error to empty callback for non existing relations
                    (Exception error) => {
                        // A relation missing on the server is treated as an empty relation.
                        // Synchronize then re-adds every requested element.
                        if (error is UndefinedObjectException) {
                            callback(new TRelationElement[]{});
                        }
                        else {
                            CallbackTools.NotifyError(error, errorCallback);
                        }
                    }
                ); // end <this.RelationsService.Get>
            }
        }

        /// <summary>
        /// Adds a single element into current relation. Implementation of <see cref="IRelationsManager{TRelationElement}.Add"/>.
        /// </summary>
        /// <param name="elementID">
        /// <para>
        /// Non-null non-empty unique identifier (UUID) of the element to be added in
        /// the current relation.
        /// </para>
        /// </param>
        /// <param name="callback">
        /// <para>
        /// Callback invoked when the Playlive service answers the request successfully.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{TRelationElement}"/>.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback invoked if the Playlive service answers the request
        /// with an error. 
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="IRelationsManager{TRelationElement}.Add"/>
        public void Add(string elementID, Action<TRelationElement> callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(elementID, "elementID", errorCallback)) { return; }
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) { return; }

            TRelationElement element = new TRelationElement
            {
                element_id = elementID,
                relation_id = CurrentRelationID
            };

            // An empty id starts a new relation. A set id adds to the existing relation, falling
            // back to a new relation when the service reports UndefinedObjectException. Null
            // invokes neither callback.
            if (CurrentRelationID == String.Empty)
            {
                // Relation id is empty (build-it-manager) -> create a new one with this element and return as an isolated callback
                this._createNewRelation(element, callback, errorCallback);
            } 
            else if (CurrentRelationID != null) {
                // Relation id is part of initial data, so the relationship is expected to already exist.
                // Create relation element call overrides the relation id parameter.
                RelationsService.Create<TRelationElement>(element, callback, 
                    (Exception exception) => {
                        if (exception is UndefinedObjectException) {
                            // The fallback replaces CurrentRelationID with the id of the newly
                            // created relation.
                            this._createNewRelation(element, callback, errorCallback);
                        }
                        else {
                            CallbackTools.NotifyError(exception, errorCallback);
                        }
                    }
                ); // end <this.RelationsService.Create>
            }
        }

        /// <summary>
        /// Adds multiple elements into current relation. Implementation of <see cref="IRelationsManager{TRelationElement}.AddMultiple"/>.
        /// </summary>
        /// <param name="elementIDs">
        /// <para>
        /// Non-null non-empty collection of unique identifiers (UUIDs) of elements to be added in
        /// the current relation as an enumerable collection of strings, such as <see cref="LinkedList{string}"/>.
        /// </para>
        /// </param>
        /// <param name="callback">
        /// <para>
        /// Callback invoked when the Playlive service answers the request successfully.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{TRelationElement[]}"/>.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback invoked if the Playlive service answers the request
        /// with an error. 
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="IRelationsManager{TRelationElement}.AddMultiple"/>
        public void AddMultiple(IEnumerable<string> elementIDs, Action<TRelationElement[]> callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.EnumerableArgumentIsNotNullOrEmpty(elementIDs, "elementIDs", errorCallback)) { return; }
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) { return; }

            string relationIdValue = this.CurrentRelationID;
            bool isNewRelationCreated = false;
            // The null flag makes the service open a new relation, and the success handler then
            // adopts its id. With a null relation id the method returns without invoking either
            // callback.
            if (CurrentRelationID == String.Empty)
            {
                // Relation id is empty (build-it-manager) -> create a new one with this element and return as an isolated callback
                relationIdValue = null; // required to allow creating a new relation
                isNewRelationCreated = true;	// required to prevent re-opening a new relation in the handling callback
            }
            else if (CurrentRelationID != null)
            {
                // Relation id is part of initial data, so the relationship is expected to already exist
                relationIdValue = this.CurrentRelationID;
            }
            else
            {
                // Do nothing -> unknown relation id -> manual use of standalone manager requires dealing with proper identifier
                return;
            }

            LinkedList<TRelationElement> elements = new LinkedList<TRelationElement>();

            // Ids are neither validated nor deduplicated here; order is preserved in the request.
            foreach (string elementID in elementIDs)
            {
                TRelationElement element = new TRelationElement()
                {
                    element_id = elementID,
                    relation_id = relationIdValue
                };
                elements.AddLast(element);
            }

            this.RelationsService.CreateMultiple<TRelationElement>(elements, 
                (TRelationElement[] returnedElements) => { 
                    this._onCreateMultipleSucceeded(returnedElements, callback, errorCallback, isNewRelationCreated); 
                },
                errorCallback
            ); // end <this.RelationsService.CreateMultiple>
        }

        ///<summary>
        ///Removes a single element from current relation. Implementation of <see cref="IRelationsManager{TRelationElement}.Remove"/>.
        ///</summary>
        /// <param name="elementID">
        /// <para>
        /// Non-null non-empty unique identifier (UUID) of the element to be removed from
        /// the current relation.
        /// </para>
        /// <para>
        /// The element to be removed <b>MUST</b> exist in the current relation.
        /// </para>
        /// </param>
        /// <param name="callback">
        /// <para>
        /// Optional callback invoked when the Playlive service answers the request successfully.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action"/>.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback invoked if the Playlive service answers the request
        /// with an error. 
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="IRelationsManager{TRelationElement}.Remove"/>
        public void Remove(string elementID, Action callback = null, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(elementID, "elementID", errorCallback)) { return; }

            // Both an empty id and a null id skip the request. Only the empty case reports an
            // error; null invokes neither callback.
            if (CurrentRelationID == String.Empty)
            {
                // Relation id is undefined or [probably empty] build-it-manager -> report an error.
                CallbackTools.NotifyError(new UndefinedObjectException("Empty friend relation or current relation id not set"), errorCallback);
            }
            else if (CurrentRelationID != null)
            {
                // Relation id already initialized -> it's safe to use in removing of the relation element
                this.RelationsService.DeleteElement(CurrentRelationID, elementID, callback, errorCallback);
            }
        }

        ///<summary>
        ///Synchronizes the relation with the current relation. Implementation of <see cref="IRelationsManager{TRelationElement}.Synchronize"/>.
        ///Synchronization removes existing elements in current relation not listed in <paramref name="elementIDs"/>
        ///and adds the elements listed in <paramref name="elementIDs"/> that are not yet part of the friend list.
        ///</summary>
        /// <param name="elementIDs">
        /// <para>
        /// Non-null non-empty collection of unique identifiers (UUIDs) of elements to be added in
        /// the current relation as an enumerable collection of strings, such as <see cref="LinkedList{string}"/>.
        /// </para>
        /// <para>
        /// The element to be removed <b>MUST</b> exist in the current relation.
        /// </para>
        /// </param>
        /// <param name="callback">
        /// <para>
        /// Optional callback invoked when the Playlive service answers the request successfully.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action"/>.
        /// </para>
        /// </param>
        /// <param name="errorCallback">
        /// <para>
        /// Optional error callback invoked if the Playlive service answers the request
        /// with an error. 
        /// </para>
        /// <para>
        /// By default uses <see cref="DefaultCallbacks.OnError"/>.
        /// </para>
        /// <para>
        /// This callback is a function of <see cref="System.Action{Exception}"/>.
        /// </para>
        /// </param>
        /// <see cref="IRelationsManager{TRelationElement}.Synchronize"/>
        public void Synchronize(IEnumerable<string> elementIDs, Action callback = null, Action<Exception> errorCallback = null)
        {
            // Only null is rejected. An empty collection deletes every existing element of the
            // relation.
            if (!ValidatorTools.ArgumentIsNotNull(elementIDs, "elementIDs", errorCallback)){ return; }

            // First read existing element ids in the relation in order to know what to synchronize
            this.Get(
                (TRelationElement[] relation) =>
                {
                    _onSynchronizeCurrentElementsReceived(elementIDs, relation, callback, errorCallback);
                },
                errorCallback
            ); // end <relationsService.Get>
        }
        #region private utility
        private void _createNewRelation(TRelationElement element, Action<TRelationElement> callback, Action<Exception> errorCallback)
        {
            // Override empty relation id, because we want to create a new relation -> see Playlive Relations Service API!
            element.relation_id = null;

            RelationsService.Create <TRelationElement> (element, (TRelationElement returnedElement) => {
                // A new relation was created, so assign the new relation id for current relation id
                this.CurrentRelationID = returnedElement.relation_id;
                // A subscriber takes over completion: it receives callback and errorCallback and
                // must invoke them itself, since callback is not called here in that case.
                if (this.OnNewRelationCreated != null){
                    this.OnNewRelationCreated.Invoke(returnedElement, callback, errorCallback);
                }
                else {
                    callback (returnedElement);
                }
            }, errorCallback);
        }

        private void _onCreateMultipleSucceeded(TRelationElement[] returnedElements, Action<TRelationElement[]> callback, 
                                                Action<Exception> errorCallback, bool isNewRelationCreated)
        {
            // If CurrentRelationID is empty, then anyone of tho returned elements will have a value in their relation_id,
            // which we can use to assign the CurrentRelationID.
            // This allows the same build-it-relation manager to create new relations.
            if (isNewRelationCreated){
                // Precondition: the service returned at least one element. All elements share the
                // new relation id, so the first one is enough.
                TRelationElement returnedElement = returnedElements [0];
                // A new relation was created, so we need to assign the new relation id for current relation id
                this.CurrentRelationID = returnedElement.relation_id;
                if (this.OnNewRelationCreated != null){
                    // The element argument is ignored; the whole returned array goes to the
                    // caller's callback.
                    this.OnNewRelationCreated.Invoke(returnedElement, (TRelationElement elementNotUsed) => {
                        // this special relation added callback ignores the passed element, which actually
                        // is a single callback equivalent of the multiple returned elements.
                        callback (returnedElements);
                    }, errorCallback);
                }
                else {
                    callback (returnedElements);
                }
            } 
            else {
                callback (returnedElements);
            }
        }

        /// <summary>
        /// elementIDs is enumerated once for the add pass and once per existing element in the
        /// remove pass, so it must yield the same sequence each time. Duplicate ids produce
        /// duplicate add entries. Example: existing {A, B} and elementIDs [B, C] give add [C] and
        /// delete [A].
        /// </summary>
        private void _onSynchronizeCurrentElementsReceived(IEnumerable<string> elementIDs, TRelationElement[] relation,
                                                           Action callback, Action<Exception> errorCallback)
        {
            LinkedList<string> elementsToAdd = new LinkedList<string>();
            LinkedList<string> elementsToDelete = new LinkedList<string>();
            // Resolve elements to add
            foreach (string newElementId in elementIDs)
            {
                bool exists = false;
                foreach (TRelationElement existingElement in relation) {
                    if (existingElement.element_id == newElementId){
                        exists = true;
                        break;
                    }
                }
                if (!exists){
                    elementsToAdd.AddLast(newElementId);
                }
            }
            // Resolve elements to remove
            foreach (TRelationElement existingElement in relation)
            {
                bool remains = false;
                foreach (string elementId in elementIDs) {
                    if (existingElement.element_id == elementId) {
                        remains = true;
                        break;
                    }
                }
                if (!remains) {
                    elementsToDelete.AddLast(existingElement.element_id);
                }
            }
            _onSynchronizeOperation(elementsToAdd, elementsToDelete, callback, errorCallback);
        }

        /// <summary>
        /// Runs as a chain: each step starts the next from its success callback. Adds come first,
        /// then removals one at a time. An error stops the chain and leaves the completed steps
        /// applied, and the final callback is not invoked.
        /// </summary>
        private void _onSynchronizeOperation(LinkedList<string> elementsToAdd, LinkedList<string> elementsToDelete, 
                                             Action callback, Action<Exception> errorCallback)
        {
            // First addition operations, which are faster than removal operation
            if (elementsToAdd.Count == 1)
            {
                this.Add(elementsToAdd.Last.Value, (TRelationElement added) =>
                {
                    // The list must be emptied before recursing, otherwise the same add branch
                    // would run again indefinitely.
                    elementsToAdd.Clear();  // Clear the add list -> prevents infinite callback loop
                    this._onSynchronizeOperation(elementsToAdd, elementsToDelete, callback, errorCallback);
                }, errorCallback);
            }
            else if (elementsToAdd.Count > 1)
            {
                this.AddMultiple(elementsToAdd, (TRelationElement[] added) =>
                {
                    elementsToAdd.Clear();  // Clear the add list -> prevents infinite callback loop
                    this._onSynchronizeOperation(elementsToAdd, elementsToDelete, callback, errorCallback);
                }, errorCallback);
            }
            // Then removal operations after all elements have been added to the current relation
            else if (elementsToDelete.Count > 0)
            {
                // Deletes from the end, one request at a time. The entry is removed only after the
                // server confirms, so the next call moves on to the next id.
                string idToDelete = elementsToDelete.Last.Value;
                this.Remove(idToDelete, () =>
                {
                    elementsToDelete.RemoveLast();  // modify the delete list -> prevents infinite callback loop
                    this._onSynchronizeOperation(elementsToAdd, elementsToDelete, callback, errorCallback);
                },
                errorCallback);
            }
            // Finish with callback or call nothing in the case callback is not given
            else if (callback != null) {
                callback();
            }
        }
        #endregion
    }
}
