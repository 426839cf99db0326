/*
 * Declares the message contract: creating messages, listing them, and receiving a message's
 * attachment into an inventory. Broadcast messages are included in listings unless the caller opts
 * out.
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IMessagesService : IService, ICommunicationModule
  {
    IProfilesService ProfilesService { get; set; }

    void Create(Message msg, Action<Message> callback, Action<Exception> errorCallback = null);

    /// <summary>
    /// Convenience overload that builds the message from a destination and a body instead of taking
    /// a Message object.
    /// </summary>
    void Create(
      string destination,
      string body,
      Action<Message> callback,
      Action<Exception> errorCallback = null);

    /// <summary>
    /// includeBroadcast is true by default, so broadcast messages are mixed in with the caller's
    /// own messages unless false is passed.
    /// </summary>
    void GetMyMessages(
      Action<Message[]> callback,
      Action<Exception> errorCallback = null,
      bool includeBroadcast = true);

    void Get(
      Criteria criteria,
      Action<Message[]> callback,
      Action<Exception> errorCallback = null,
      bool includeBroadcast = true);

    /// <summary>
    /// The error callback is required here. inventoryName is optional and selects the inventory
    /// that receives the attachment.
    /// </summary>
    void ReceiveAttachment(
      Message msg,
      string profileId,
      Action callback,
      Action<Exception> errorCallback,
      string inventoryName = null);

    /// <summary>
    /// Identifies the message by ID and also takes an application ID, for callers that hold no
    /// Message object.
    /// </summary>
    void ReceiveAttachment(
      string id,
      string profileId,
      string applicationId,
      Action callback,
      Action<Exception> errorCallback,
      string inventoryName = null);
  }
}
