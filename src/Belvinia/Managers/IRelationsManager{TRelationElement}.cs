/*
 * Generic contract for working on the elements of one relation, identified by CurrentRelationID.
 * Elements can be fetched, added by ID singly or in bulk, removed singly, or synchronized against
 * a given set of IDs. Every result arrives through a callback, and every error callback defaults
 * to null.
 */
using System;
using System.Collections.Generic;
using Belvinia.Entities;
using Belvinia.Services;

namespace Belvinia.Managers
{
    public interface IRelationsManager<TRelationElement> where TRelationElement : RelationElement, new()
    {
        IRelationsService RelationsService { get; set; }

        // Null: unknown; empty: a relation to create on the first addition.
        string CurrentRelationID { get; set; }

        void Get(Action<TRelationElement[]> callback, Action<Exception> errorCallback = null);

        void Add(string elementID, Action<TRelationElement> callback, Action<Exception> errorCallback = null);

        void AddMultiple(IEnumerable<string> elementIDs, Action<TRelationElement[]> callback, Action<Exception> errorCallback = null);

        void Remove(string elementID, Action callback = null, Action<Exception> errorCallback = null);

        void Synchronize(IEnumerable<string> elementIDs, Action callback = null, Action<Exception> errorCallback = null);
    }
}
