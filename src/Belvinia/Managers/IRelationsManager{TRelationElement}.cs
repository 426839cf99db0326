using System;
using System.Collections.Generic;
using Belvinia.Entities;
using Belvinia.Services;

namespace Belvinia.Managers
{
    /// <summary>
    /// Keeps one relation (a list of elements, such as a friend list) in step with the server
    /// (see <see cref="RelationsManager{TRelationElement}"/>).
    /// </summary>
    public interface IRelationsManager<TRelationElement> where TRelationElement : RelationElement, new()
    {
        IRelationsService RelationsService { get; set; }

        /// <summary>The relation worked on: null unknown, empty for a relation to create on the first addition.</summary>
        string CurrentRelationID { get; set; }

        void Get(Action<TRelationElement[]> callback, Action<Exception> errorCallback = null);

        void Add(string elementID, Action<TRelationElement> callback, Action<Exception> errorCallback = null);

        void AddMultiple(IEnumerable<string> elementIDs, Action<TRelationElement[]> callback, Action<Exception> errorCallback = null);

        void Remove(string elementID, Action callback = null, Action<Exception> errorCallback = null);

        void Synchronize(IEnumerable<string> elementIDs, Action callback = null, Action<Exception> errorCallback = null);
    }
}
