/*
 * Declares read-only access to typed resources by criteria or by label. Optional version and
 * strict parameters appear on every lookup, and GetVersions lists the versions available for a
 * label. TResource must derive from Resource and be constructible through new().
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IResourcesService : IService, ICommunicationModule
  {
    ISessionsService SessionsService { get; set; }

    /// <summary>
    /// includeSubclasses is false by default and appears only on this criteria-based list query.
    /// </summary>
    void Get<TResource>(
      Criteria criteria,
      Action<TResource[]> callback,
      Action<Exception> errorCallback = null,
      bool includeSubclasses = false,
      int? version = null,
      bool strict = false)
      where TResource : Resource, new();

    /// <summary>
    /// Same criteria lookup as Get, but its callback receives a single resource.
    /// </summary>
    void GetSingle<TResource>(
      Criteria criteria,
      Action<TResource> callback,
      Action<Exception> errorCallback = null,
      int? version = null,
      bool strict = false)
      where TResource : Resource, new();

    void GetByLabel<TResource>(
      string label,
      Action<TResource[]> callback,
      Action<Exception> errorCallback = null,
      int? version = null,
      bool strict = false)
      where TResource : Resource, new();

    /// <summary>
    /// Adds an application ID so that resources can be read for an application other than the
    /// current one.
    /// </summary>
    void GetByLabel<TResource>(
      string label,
      string applicationId,
      Action<TResource[]> callback,
      Action<Exception> errorCallback = null,
      int? version = null,
      bool strict = false)
      where TResource : Resource, new();

    /// <summary>
    /// Label-based counterpart of GetSingle: the callback receives one resource instead of an
    /// array.
    /// </summary>
    void GetSingleByLabel<TResource>(
      string label,
      Action<TResource> callback,
      Action<Exception> errorCallback = null,
      int? version = null,
      bool strict = false)
      where TResource : Resource, new();

    /// <summary>
    /// Versions are reported as an array of doubles, and the error callback is required.
    /// </summary>
    void GetVersions(string label, Action<double[]> callback, Action<Exception> errorCallback);
  }
}
