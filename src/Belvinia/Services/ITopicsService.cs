/*
 * Declares topic listing and push-subscription management for the current user's devices.
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface ITopicsService : IService, ICommunicationModule
  {
    IProfilesService ProfilesService { get; set; }

    ISessionsService SessionsService { get; set; }

    void Get(Criteria criteria, Action<Topic[]> callback = null, Action<Exception> errorCallback = null);

    /// <summary>
    /// Takes a single optional PushSettings.
    /// </summary>
    void Subscribe(
      string topicId,
      PushSettings pushProperties = null,
      Action callback = null,
      Action<Exception> errorCallback = null);

    void Unsubscribe(
      string topicId,
      PushSettings pushProperties = null,
      Action callback = null,
      Action<Exception> errorCallback = null);

    /// <summary>
    /// Subscribes and unsubscribes arrays of device settings in one call; either array may be null.
    /// </summary>
    void ModifySubscription(
      string topicId,
      PushSettings[] devicesToSubscribe = null,
      PushSettings[] devicesToUnsubscribe = null,
      Action callback = null,
      Action<Exception> errorCallback = null);

    /// <summary>
    /// The callback receives a plain string array.
    /// </summary>
    void GetMySubscribedTopics(Action<string[]> callback, Action<Exception> errorCallback = null);
  }
}
