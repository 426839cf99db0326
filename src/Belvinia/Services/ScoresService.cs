/*
 * Reads, counts, submits and deletes leaderboard scores on the "scores" endpoint. Reads and counts
 * build a Criteria with leaderboard_id and the session's application_id, plus paging, a profiles
 * join and, for friends, a relation_id filter. They pass it to inherited request helpers, and
 * EntityFactory parses the responses into Score or Score<TProfile> values. Count is overridden to
 * put a "count" URL segment after the domain and leaderboard segments. Delete by leaderboard and
 * profile builds its path by hand, while the inherited single-id Delete is hidden by a version
 * that always throws. The shown methods check for a session before reading
 * SessionsService.CurrentSession.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Belvinia.Entities;
using Belvinia.Request;
using RSG;

// ReSharper disable once CheckNamespace
namespace Belvinia.Services
{
    public class ScoresService : PlayliveService, IScoresService
    {
        /// <summary>
        /// Shared instance, built lazily by Instance and cleared by ResetInstance so that the next
        /// access creates one with the current SessionsService.Instance.
        /// </summary>
        private static IScoresService _instance;

        public ScoresService()
        {
            SessionsService = Belvinia.Services.SessionsService.Instance;
        }

        public static IScoresService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScoresService();
                }
                return _instance;
            }
        }

        public static void ResetInstance()
        {
            _instance = null;
        }

        protected override string BaseServiceUri
        {
            get
            {
                return "scores";
            }
        }

        protected override string DefaultEntityUrlParameter
        {
            get
            {
                // leaderboard_id and profile_id are named as the entity and sub-entity URL
                // parameters for the inherited URL building.
                return "leaderboard_id";
            }
        }

        protected override string DefaultSubEntityUrlParameter
        {
            get
            {
                return "profile_id";
            }
        }

        public void Get(string leaderboardID, Action<Score[]> callback, Action<Exception> errorCallback = null, 
            uint? limit = null, uint? offset = null, IEnumerable<string> additionalProfileFields = null)
        {
            // callback is checked here; leaderboardID and the session are checked inside
            // _constructGetCriteria, which returns null on failure.
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;

            var criteria = _constructGetCriteria(leaderboardID, errorCallback, limit, offset, additionalProfileFields);
            if (criteria == null) return;

            Get(criteria,
                (string text) => {
                    // The response is parsed as an array of plain Score values.
                    callback(EntityFactory<Score>.CreateArray(text));
                }, errorCallback
            );
        }

        public void Get<TProfile>(string leaderboardID, Action<Score<TProfile>[]> callback, Action<Exception> errorCallback = null, 
            uint? limit = null, uint? offset = null, IEnumerable<string> additionalProfileFields = null) where TProfile : AbstractProfile, new()
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;

            var criteria = _constructGetCriteria(leaderboardID, errorCallback, limit, offset, additionalProfileFields);
            if (criteria == null) return;

            Get(criteria,
                (string text) =>
                {
                    // Same request as the non-generic Get; only the parse target differs, being
                    // typed by TProfile.
                    callback(EntityFactory<Score<TProfile>>.CreateArray(text));
                }, errorCallback
            );
        }

        public void Get(string leaderboardID, string profileID, Action<Score> callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(leaderboardID, "leaderboardID", errorCallback)) return;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(profileID, "profileID", errorCallback)) return;
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;

            // All three ids are checked before the session. leaderboard_id, profile_id and
            // application_id together form the filter set.
            if (!checkSession(errorCallback)) return;

            var criteria = new Criteria();
            criteria.Filters.AddSimpleValueFilter("leaderboard_id", leaderboardID);
            criteria.Filters.AddSimpleValueFilter("profile_id", profileID);
            criteria.Filters.AddSimpleValueFilter("application_id", SessionsService.CurrentSession.application_id);

            Get(criteria,
                (string text) => {
                    // CreateOrDefault receives errorCallback, and callback runs only when it
                    // returns a Score; a null result never reaches callback.
                    Score score = EntityFactory<Score>.CreateOrDefault(text, true, errorCallback);
                    if (score != null) callback(score);
                }, errorCallback
            );
        }
        
        public void GetFriends(string leaderboardID, string friendRelationID, Action<Score[]> callback, Action<Exception> errorCallback = null, 
            uint? limit = null, uint? offset = null, IEnumerable<string> additionalProfileFields = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;

            // Same as Get, but the criteria come from _constructGetFriendsCriteria, which adds the
            // friend relation id.
            var criteria = _constructGetFriendsCriteria(leaderboardID, friendRelationID, errorCallback, limit, offset, additionalProfileFields);
            if (criteria == null) return;

            Get(criteria,
                (string text) => {
                    callback(EntityFactory<Score>.CreateArray(text));
                }, errorCallback
            );
        }

        public void GetFriends<TProfile>(string leaderboardID, string friendRelationID, Action<Score<TProfile>[]> callback, Action<Exception> errorCallback = null, 
            uint? limit = null, uint? offset = null, IEnumerable<string> additionalProfileFields = null) where TProfile : AbstractProfile, new()
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;

            var criteria = _constructGetFriendsCriteria(leaderboardID, friendRelationID, errorCallback, limit, offset, additionalProfileFields);
            if (criteria == null) return;

            Get(criteria,
                (string text) => {
                    callback(EntityFactory<Score<TProfile>>.CreateArray(text));
                }, errorCallback
            );
        }

        public override void Count(Criteria criteria, Action<uint> callback, Action<Exception> errorCallback = null, bool isSessionRequired = true, IEnumerable<string> customQSParameters = null)
        {
            // The URL is "scores", then the domain and entity segments looked up in the filters or
            // the current session, then "count". urlParameters goes to both segment helpers and
            // then to attachQueryString together with the criteria and customQSParameters.
            if (!ValidatorTools.ArgumentIsNotNull(criteria, "criteria", errorCallback)) return;
            if (!checkSession(errorCallback, isSessionRequired)) return;

            var filters = criteria.Filters;

            // construct the URI object
            var urlParameters = new List<string>();
            var baseUri = BaseServiceUri;
            baseUri = addUrlParameterIfExistFromFiltersOrCurrentSession(filters, urlParameters, DefaultDomainUrlParameter, baseUri);
            baseUri = addUrlParameterIfExistFromFiltersOrCurrentSession(filters, urlParameters, DefaultEntityUrlParameter, baseUri);
            // The "count" segment must follow the domain and entity segments, so the order of
            // these three calls fixes the path.
            baseUri = attachUrlParameter("count", baseUri);

            baseUri = attachQueryString(criteria, urlParameters, baseUri, customQSParameters);
            
            // make a request
            PerformRequest(baseUri, HTTPMethods.Get, 
                (IRequest request, IResponse response) =>
                {
                    // The response body is read as an unsigned count.
                    _processResponseAsUint(request, response, callback, errorCallback);
                }, errorCallback);
        }

        public void Submit(string leaderboardID, string profileID, int value, Action<Score> callback = null, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(leaderboardID, "leaderboardID", errorCallback)) return;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(profileID, "profileID", errorCallback)) return;
            if (!checkSession(errorCallback)) return;

            // The application id is taken from the session at submission time, and value is sent
            // as given, including zero or negative numbers.
            var submission = new ScoreSubmission()
            {
                application_id = SessionsService.CurrentSession.application_id,
                leaderboard_id = leaderboardID,
                profile_id = profileID,
                value = value
            };

            Action<string> finalCallback = null;
            // With no callback, Create receives null and the response is not parsed into a Score.
            if (callback != null)
            {
                finalCallback = (string text) =>
                {
                    callback(EntityFactory<Score>.Create(text, false));
                };
            }

            Create(submission, finalCallback, errorCallback);
        }

        public void Delete(string leaderboardID, string profileID, Action callback = null, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(leaderboardID, "leaderboardID", errorCallback)) return;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(profileID, "profileID", errorCallback)) return;
            if (!checkSession(errorCallback)) return;
            
            var baseUri = BaseServiceUri;

            // attach the entity id, application and profile id to the URL
            var appId = SessionsService.CurrentSession.application_id;
            baseUri = attachUrlParameter(appId, baseUri);
            baseUri = attachUrlParameter(leaderboardID, baseUri);
            baseUri = attachUrlParameter(profileID, baseUri);

            // The path is built by hand as scores, application id, leaderboardID, then profileID;
            // CallbackTools.Convert adapts the plain callback to the request callback.
            PerformRequest(baseUri, HTTPMethods.Delete, CallbackTools.Convert(callback), errorCallback);
        }

        public void Count(string leaderboardID, Action<uint> callback, Action<Exception> errorCallback = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(leaderboardID, "leaderboardID", errorCallback)) return;
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback)) return;
            if (!checkSession(errorCallback)) return;
            
            var criteria = new Criteria();
            criteria.Filters.AddSimpleValueFilter("leaderboard_id", leaderboardID);
            // The overridden Count looks up DefaultEntityUrlParameter, which is leaderboard_id, in
            // these filters when building its path.
            criteria.Filters.AddSimpleValueFilter("application_id", SessionsService.CurrentSession.application_id);

            Count(criteria, callback, errorCallback); 
        }

        /// <summary>
        /// Hides the inherited single-id Delete; every call throws NotSupportedException, and
        /// deletion goes through the overload that takes a leaderboard id and a profile id.
        /// </summary>
        [Obsolete("Not supported: Please use the dedicated method with profile id and leaderboard id as parameters")]
        public new void Delete(string id, Action callback = null, Action<Exception> errorCallback = null, Dictionary<string, object> additionalQueryParameters = null)
        {
            throw new NotSupportedException("Please use the dedicated method with profile id and leaderboard id as parameters.");
        }

        private Criteria _constructGetCriteria(string leaderboardID, Action<Exception> errorCallback, uint? limit, uint? offset, IEnumerable<string> additionalProfileFields)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(leaderboardID, "leaderboardID", errorCallback)) return null;

            // leaderboardID is checked before the session; null is returned on either failure and
            // every caller stops on null.
            if (!checkSession(errorCallback)) return null;

            var criteria = new Criteria();
            criteria.Filters.AddSimpleValueFilter("leaderboard_id", leaderboardID);
            criteria.Filters.AddSimpleValueFilter("application_id", SessionsService.CurrentSession.application_id);
            // Null limit and offset are stored as null.
            criteria.Limit = limit;
            criteria.Offset = offset;
            if (additionalProfileFields != null)
            {
                // The listed profile fields are requested through a "profiles" join; when null, no
                // join is added.
                criteria.Joins.Add("profiles", additionalProfileFields);
            }

            return criteria;
        }
        
        private Criteria _constructGetFriendsCriteria(string leaderboardID, string friendRelationID, Action<Exception> errorCallback, uint? limit, uint? offset, IEnumerable<string> additionalProfileFields)
        {
            // friendRelationID is validated before leaderboardID and the session.
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(friendRelationID, "friendRelationID", errorCallback)) return null;
            
            var criteria = _constructGetCriteria(leaderboardID, errorCallback, limit, offset, additionalProfileFields);
            if (criteria == null) return null;
            
            // A relation_id filter is added on top of the leaderboard, application, paging and
            // join settings from _constructGetCriteria.
            criteria.Filters.AddSimpleValueFilter("relation_id", friendRelationID);
            return criteria;
        }
    }
}
