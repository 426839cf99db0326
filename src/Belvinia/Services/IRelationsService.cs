/*
 * Declares operations on relations, which are named collections of RelationElement entries
 * addressed by relation_id and element_id. The contract covers reading, creating one or many
 * elements, deleting a single element or a whole relation, and updating an element.
 */
using Belvinia.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IRelationsService : IService, ICommunicationModule
  {
    void Get<TRelationElement>(
      string relation_id,
      Action<TRelationElement[]> callback,
      Action<Exception> errorCallback = null)
      where TRelationElement : RelationElement, new();

    void Create<TRelationElement>(
      TRelationElement element,
      Action<TRelationElement> callback = null,
      Action<Exception> errorCallback = null)
      where TRelationElement : RelationElement, new();

    /// <summary>
    /// Accepts any enumerable of elements, and its callback receives them back as an array.
    /// </summary>
    void CreateMultiple<TRelationElement>(
      IEnumerable<TRelationElement> elements,
      Action<TRelationElement[]> callback = null,
      Action<Exception> errorCallback = null)
      where TRelationElement : RelationElement, new();

    /// <summary>
    /// Removes one element. DeleteRelation below takes only the relation ID and removes the whole
    /// relation.
    /// </summary>
    void DeleteElement(
      string relation_id,
      string element_id,
      Action callback = null,
      Action<Exception> errorCallback = null);

    void DeleteRelation(string relation_id, Action callback = null, Action<Exception> errorCallback = null);

    /// <summary>
    /// ord is a nullable int. Both callbacks are required, and the error callback precedes the
    /// success callback.
    /// </summary>
    void Update<TRelationElement>(
      string relation_id,
      string element_id,
      int? ord,
      TRelationElement update,
      Action<Exception> errorCallback,
      Action callback)
      where TRelationElement : RelationElement, new();
  }
}
