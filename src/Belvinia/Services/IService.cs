/*
 * Declares the base contract shared by the entity services: generic get, count, create, delete and
 * update calls that work on raw string responses or DictionaryBasedEntity payloads. PerformRequest
 * is the lowest-level call and takes a BestHTTP method. RequestFactory supplies request objects.
 * The last entity passed to Create and to Update stays readable afterwards.
 */
using Belvinia.Entities;
using Belvinia.Request;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IService : ICommunicationModule
  {
    IRequestFactory RequestFactory { get; set; }

    /// <summary>
    /// isSessionRequired is true by default. customQSParameters supplies extra query-string entries
    /// alongside the criteria.
    /// </summary>
    void Get(
      Criteria criteria,
      Action<string> callback,
      Action<Exception> errorCallback = null,
      bool isSessionRequired = true,
      IEnumerable<string> customQSParameters = null);

    /// <summary>
    /// The uri is treated as relative unless isFullURL is true.
    /// </summary>
    void Get(string uri, Action<string> callback, Action<Exception> errorCallback = null, bool isFullURL = false);

    /// <summary>
    /// Same as the previous overload, but the callback also receives the response headers.
    /// </summary>
    void Get(string uri, Action<string, HeaderCollection> callback, Action<Exception> errorCallback = null, bool isFullURL = false);

    void Count(
      Criteria criteria,
      Action<uint> callback,
      Action<Exception> errorCallback = null,
      bool isSessionRequired = true,
      IEnumerable<string> customQSParameters = null);

    /// <summary>
    /// actionParameter and arrayReceived adjust the create call. The raw response string is handed
    /// to the callback.
    /// </summary>
    void Create(
      DictionaryBasedEntity entity,
      Action<string> callback = null,
      Action<Exception> errorCallback = null,
      bool isSessionRequired = true,
      string actionParameter = null,
      bool arrayReceived = false);

    /// <summary>
    /// additionalQueryParameters maps names to values that are sent with the delete.
    /// </summary>
    void Delete(
      string id,
      Action callback = null,
      Action<Exception> errorCallback = null,
      Dictionary<string, object> additionalQueryParameters = null);

    /// <summary>
    /// The error callback is the second parameter, and the success callback comes last, after
    /// domainParameter.
    /// </summary>
    void Update(
      string id,
      DictionaryBasedEntity updateCriteria,
      Action<Exception> errorCallback = null,
      string domainParameter = null,
      Action successCallback = null);

    /// <summary>
    /// Holds the entity argument of the most recent Create call; the next property holds the same
    /// for Update.
    /// </summary>
    DictionaryBasedEntity LastCreateCallEntityArgument { get; }

    DictionaryBasedEntity LastUpdateCallEntityArgument { get; }

    string GetCurrentApplicationId();

    /// <summary>
    /// Returns the IRequest it builds. The method defaults to GET, and standard headers are
    /// included unless includeStandardHeaders is false.
    /// </summary>
    IRequest PerformRequest(
      string uri,
      BestHTTP.HTTPMethods method = BestHTTP.HTTPMethods.Get,
      Action<IRequest, IResponse> callback = null,
      HeaderCollection customHeaders = null,
      string body = null,
      bool isFullURL = false,
      bool includeStandardHeaders = true);
  }
}
