/*
 * Declares session management: querying sessions, logging in with credentials or OAuth data,
 * logging out, and renewing. It holds a settable CurrentSession.
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface ISessionsService : IService, ICommunicationModule
  {
    Session CurrentSession { get; set; }

    /// <summary>
    /// These query methods take no error callback, unlike the login and logout methods.
    /// </summary>
    void Get(Criteria criteria, Action<Session[]> callback);

    void GetSingle(Criteria criteria, Action<Session> callback);

    void GetSingleByID(string id, Action<Session> callback);

    void GetSessionCreatedWithOauth(
      string sessionToken,
      Action<Session> callback,
      Action<Exception> errorCallback = null);

    /// <summary>
    /// Two overloads, distinguished by LoginData versus OAuthLoginData.
    /// </summary>
    void Login(LoginData loginData, Action<Session> callback = null, Action<Exception> errorCallback = null);

    void Login(OAuthLoginData loginData, Action<Session> callback = null, Action<Exception> errorCallback = null);

    void Logout(Action callback = null, Action<Exception> errorCallback = null);

    /// <summary>
    /// Synchronous check, separate from the callback-based RenewSession.
    /// </summary>
    bool CanRenewSession();

    void RenewSession(Action callback, Action<Exception> errorCallback);
  }
}
