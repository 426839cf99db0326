/*
 * Declares OAuth login and account linking. Both LogIn and EnableAuthorization have two overloads:
 * one takes only a provider name and reports a pair of strings, the other takes a user ID and
 * access token obtained elsewhere. SupportedProviders lists the provider names the instance
 * offers. This interface is a communication module but not an IService.
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IOAuthService : ICommunicationModule
  {
    string[] SupportedProviders { get; }

    /// <summary>
    /// The callback receives two strings rather than a session, unlike the token-based overload.
    /// </summary>
    void LogIn(string providerName, Action<string, string> callback, Action<Exception> errorCallback = null);

    /// <summary>
    /// autoCreateAccount is true by default. tokenSecret is the last parameter and optional, so it
    /// is only needed for providers that use it.
    /// </summary>
    void LogIn(
      string providerName,
      string userID,
      string accessToken,
      bool autoCreateAccount = true,
      Action<Session> callback = null,
      Action<Exception> errorCallback = null,
      string tokenSecret = null);

    /// <summary>
    /// Mirrors the provider-only LogIn overload, but attaches the provider to the current account
    /// instead of logging in.
    /// </summary>
    void EnableAuthorization(string providerName, Action<string, string> callback, Action<Exception> errorCallback = null);

    void EnableAuthorization(
      string providerName,
      string userID,
      string accessToken,
      Action<OAuthAccount> callback,
      Action<Exception> errorCallback = null,
      string tokenSecret = null);

    void DisableAuthorization(
      string providerName,
      Action callback = null,
      Action<Exception> errorCallback = null);

    void GetMyEnabledProviders(Action<OAuthAccount[]> callback, Action<Exception> errorCallback);

    void GetOAuthAccountById(string id, Action<OAuthAccount> callback, Action<Exception> errorCallback);

    /// <summary>
    /// Reports through the bool callback whether the user ID is already in use for the given
    /// provider.
    /// </summary>
    void IsUserIdUsed(string userId, string providerName, Action<bool> callback, Action<Exception> errorCallback);
  }
}
