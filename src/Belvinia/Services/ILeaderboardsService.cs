/*
 * Declares the leaderboard contract: finding leaderboards by criteria, name or ID, and reading,
 * submitting, deleting and counting scores. It keeps a settable CurrentLeaderboard. Unlike
 * IScoresService, its score methods take no leaderboard ID, so the leaderboard they target has to
 * come from the instance itself. It exposes the scores, sessions and profiles services it works
 * alongside.
 */
using Belvinia.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface ILeaderboardsService : IService, ICommunicationModule
  {
    IScoresService ScoresService { get; set; }

    ISessionsService SessionsService { get; set; }

    IProfilesService ProfilesService { get; set; }

    Leaderboard CurrentLeaderboard { get; set; }

    void Get(Criteria criteria, Action<Leaderboard[]> callback, Action<Exception> errorCallback = null);

    /// <summary>
    /// setAsCurrent is false by default; passing true asks for the found leaderboard to be stored
    /// as CurrentLeaderboard as well.
    /// </summary>
    void GetSingleByName(string name, Action<Leaderboard> callback, Action<Exception> errorCallback = null, bool setAsCurrent = false);

    void GetSingleByID(string id, Action<Leaderboard> callback, Action<Exception> errorCallback = null, bool setAsCurrent = false);

    /// <summary>
    /// limit and offset are nullable unsigned values that page through the scores, and null leaves
    /// either one unspecified. additionalProfileFields names extra profile fields to include
    /// alongside each score.
    /// </summary>
    void GetScores(
      Action<Score[]> callback,
      Action<Exception> errorCallback = null,
      uint? limit = null,
      uint? offset = null,
      IEnumerable<string> additionalProfileFields = null);

    /// <summary>
    /// Generic variant whose scores carry a typed profile. TProfile must derive from
    /// AbstractProfile and have a parameterless constructor so that instances can be created.
    /// </summary>
    void GetScores<TProfile>(
      Action<Score<TProfile>[]> callback,
      Action<Exception> errorCallback = null,
      uint? limit = null,
      uint? offset = null,
      IEnumerable<string> additionalProfileFields = null)
      where TProfile : AbstractProfile, new();

    /// <summary>
    /// friendRelationID selects the relation whose members' scores are returned, with the same
    /// paging options as GetScores.
    /// </summary>
    void GetFriendsScores(
      string friendRelationID,
      Action<Score[]> callback,
      Action<Exception> errorCallback = null,
      uint? limit = null,
      uint? offset = null,
      IEnumerable<string> additionalProfileFields = null);

    void GetFriendsScores<TProfile>(
      string friendRelationID,
      Action<Score<TProfile>[]> callback,
      Action<Exception> errorCallback = null,
      uint? limit = null,
      uint? offset = null,
      IEnumerable<string> additionalProfileFields = null)
      where TProfile : AbstractProfile, new();

    void GetMyScore(Action<Score> callback, Action<Exception> errorCallback = null);

    void GetScore(string profileID, Action<Score> callback, Action<Exception> errorCallback = null);

    /// <summary>
    /// The value is a signed int, so negative scores can be submitted.
    /// </summary>
    void SubmitScore(int value, Action<Score> callback, Action<Exception> errorCallback = null);

    void DeleteScore(Action callback, Action<Exception> errorCallback = null);

    /// <summary>
    /// The count arrives as an unsigned int.
    /// </summary>
    void Count(Action<uint> callback, Action<Exception> errorCallback = null);
  }
}
