/*
 * Declares league operations that identify the player and the application explicitly on every call
 * rather than through held state. This interface does not extend IService. The error callback is a
 * required parameter on every method.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Belvinia.Entities;

namespace Belvinia.Services
{
  public interface ILeagueService
  {
    void SubmitScore(
      string profileId,
      string applicationId,
      int value,
      System.Action<Belvinia.Entities.Score> callback,
      System.Action<System.Exception> errorCallback);

    /// <summary>
    /// additionalProfileFields is the only optional parameter; it asks for extra profile fields to
    /// come back with each score.
    /// </summary>
    void ViewLeagueScores(
      string profileId,
      string applicationId,
      System.Action<Belvinia.Entities.Score[]> callback,
      System.Action<System.Exception> errorCallback,
      IEnumerable<string> additionalProfileFields = null);

    /// <summary>
    /// Typed variant whose scores carry a TProfile, which must be constructible through new().
    /// </summary>
    void ViewLeagueScores<TProfile>(
      string profileId,
      string applicationId,
      System.Action<Belvinia.Entities.Score<TProfile>[]> callback,
      System.Action<System.Exception> errorCallback,
      IEnumerable<string> additionalProfileFields = null)
      where TProfile : AbstractProfile, new();

    void GetLeagueInfo(
      string profileId,
      string applicationId,
      System.Action<Belvinia.Entities.LeagueInfo> callback,
      System.Action<System.Exception> errorCallback);
  }
}
