/*
 * Declares the profile contract: creating, querying and updating profiles, while holding a
 * settable CurrentProfile. The generic methods let callers use their own AbstractProfile
 * subclasses. GetCurrentProfileOrNullAndNotifyError returns its value directly instead of through
 * a callback.
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IProfilesService : IService, ICommunicationModule
  {
    AbstractProfile CurrentProfile { get; set; }

    ISessionsService SessionsService { get; set; }

    IRelationsService RelationsService { get; set; }

    /// <summary>
    /// setAsMyProfile is false by default; passing true asks for the created profile to be treated
    /// as the caller's own.
    /// </summary>
    void Create<TProfile>(
      TProfile profile,
      Action<TProfile> callback = null,
      Action<Exception> errorCallback = null,
      bool setAsMyProfile = false)
      where TProfile : AbstractProfile, new();

    /// <summary>
    /// Lets the type sent differ from the type received; both must derive from AbstractProfile and
    /// be constructible through new().
    /// </summary>
    void Create<TProfile, TProfileReturned>(
      TProfile profile,
      Action<TProfileReturned> callback = null,
      Action<Exception> errorCallback = null,
      bool setAsMyProfile = false)
      where TProfile : AbstractProfile, new()
      where TProfileReturned : AbstractProfile, new();

    void Get<TProfile>(Action<TProfile[]> callback, Action<Exception> errorCallback = null) where TProfile : AbstractProfile, new();

    void Get<TProfile>(Criteria criteria, Action<TProfile[]> callback, Action<Exception> errorCallback = null) where TProfile : AbstractProfile, new();

    /// <summary>
    /// The error callback comes before the success callback here, the reverse of the Create and Get
    /// methods, so positional arguments have to follow this order.
    /// </summary>
    void Update<TProfile>(
      TProfile updateCriteria,
      Action<Exception> errorCallback = null,
      Action callback = null)
      where TProfile : AbstractProfile, new();

    /// <summary>
    /// Targets a profile by explicit ID instead of the current one.
    /// </summary>
    void Update<TProfile>(
      string id,
      TProfile updateCriteria,
      Action<Exception> errorCallback = null,
      Action callback = null)
      where TProfile : AbstractProfile, new();

    /// <summary>
    /// This generic method omits the new() constraint, so TProfile only needs to derive from
    /// AbstractProfile.
    /// </summary>
    TProfile GetCurrentProfileOrNullAndNotifyError<TProfile>(Action<Exception> errorCallback) where TProfile : AbstractProfile;
  }
}
