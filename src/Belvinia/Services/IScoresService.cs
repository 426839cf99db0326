/*
 * Declares score operations in which the leaderboard is always passed explicitly by ID. The
 * contract covers paged listing, plain or with a typed profile; a single profile's score; friends'
 * scores; and submitting, deleting and counting. Paging uses nullable unsigned limit and offset
 * values.
 */
using Belvinia.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IScoresService : IService, ICommunicationModule
  {
    void Get(
      string leaderboardID,
      Action<Score[]> callback,
      Action<Exception> errorCallback = null,
      uint? limit = null,
      uint? offset = null,
      IEnumerable<string> additionalProfileFields = null);

    /// <summary>
    /// Typed variant: each score carries a TProfile, which must be constructible through new().
    /// </summary>
    void Get<TProfile>(
      string leaderboardID,
      Action<Score<TProfile>[]> callback,
      Action<Exception> errorCallback = null,
      uint? limit = null,
      uint? offset = null,
      IEnumerable<string> additionalProfileFields = null)
      where TProfile : AbstractProfile, new();

    /// <summary>
    /// Overload distinguished by a second string parameter for the profile ID. Its callback
    /// receives a single Score rather than an array.
    /// </summary>
    void Get(
      string leaderboardID,
      string profileID,
      Action<Score> callback,
      Action<Exception> errorCallback = null);

    /// <summary>
    /// friendRelationID selects the relation whose members' scores are listed on the given
    /// leaderboard.
    /// </summary>
    void GetFriends(
      string leaderboardID,
      string friendRelationID,
      Action<Score[]> callback,
      Action<Exception> errorCallback = null,
      uint? limit = null,
      uint? offset = null,
      IEnumerable<string> additionalProfileFields = null);

    void GetFriends<TProfile>(
      string leaderboardID,
      string friendRelationID,
      Action<Score<TProfile>[]> callback,
      Action<Exception> errorCallback = null,
      uint? limit = null,
      uint? offset = null,
      IEnumerable<string> additionalProfileFields = null)
      where TProfile : AbstractProfile, new();

    /// <summary>
    /// Records a signed int value for the given profile on the given leaderboard. Both callbacks
    /// are optional.
    /// </summary>
    void Submit(
      string leaderboardID,
      string profileID,
      int value,
      Action<Score> callback = null,
      Action<Exception> errorCallback = null);

    void Delete(
      string leaderboardID,
      string profileID,
      Action callback = null,
      Action<Exception> errorCallback = null);

    /// <summary>
    /// Reports the number of scores on the leaderboard as an unsigned int.
    /// </summary>
    void Count(string leaderboardID, Action<uint> callback, Action<Exception> errorCallback = null);
  }
}
