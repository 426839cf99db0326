/*
 * Reads daily and hourly periodic-reward data for the current profile. Each of the six public
 * methods passes a type segment to one of three private helpers. Each helper checks that
 * ProfilesService.Instance has a profile with UUID id and application id, then requests
 * "profiles/app/profile/type". Progress is a GET whose body must be an integer. Reset time is a
 * GET whose text becomes a PeriodicRewardResetInfo. The reward itself is fetched with a POST.
 */
using System;
using Belvinia.Entities;
using Belvinia.Request;
using BestHTTP;
using UnityEngine;
using Belvinia.Services;

namespace Belvinia.Services
{
    public class PeriodicRewardService : PlayliveService, IPeriodicRewardService
    {
        /// <summary>
        /// Created on first read of Instance; no method in this class clears it.
        /// </summary>
        private static PeriodicRewardService instance;

        public PeriodicRewardService()
        {
            SessionsService = Belvinia.Services.SessionsService.Instance;
        }

        public static IPeriodicRewardService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PeriodicRewardService();
                }

                return instance;
            }
        }

        /// <summary>
        /// Reward endpoints sit under the profile path, followed by application id, profile id and
        /// reward type.
        /// </summary>
        protected override string BaseServiceUri { get { return "profiles"; } }

        public void GetDailyReward(Action<PeriodicReward> callback, Action<Exception> errorCallback)
        {
            // The reward type is fetched through a POST, whereas the reset time and progress use
            // GET.
            GetPeriodicReward("daily_reward", callback, errorCallback);
        }

        public void GetDailyRewardResetTime(Action<PeriodicRewardResetInfo> callback, Action<Exception> errorCallback)
        {
            GetPeriodicRewardResetTime("daily_reward_reset", callback, errorCallback);
        }

        public void GetDailyRewardProgress(Action<int> callback, Action<Exception> errorCallback)
        {
            GetPeriodicRewardProgress("daily_reward_progress", callback, errorCallback);
        }

        public void GetHourlyReward(Action<PeriodicReward> callback, Action<Exception> errorCallback)
        {
            GetPeriodicReward("hourly_reward", callback, errorCallback);
        }

        public void GetHourlyRewardResetTime(Action<PeriodicRewardResetInfo> callback, Action<Exception> errorCallback)
        {
            GetPeriodicRewardResetTime("hourly_reward_reset", callback, errorCallback);
        }

        public void GetHourlyRewardProgress(Action<int> callback, Action<Exception> errorCallback)
        {
            GetPeriodicRewardProgress("hourly_reward_progress", callback, errorCallback);
        }

        /// <summary>
        /// The callback is required, since a parsed value is only delivered through it.
        /// </summary>
        private void GetPeriodicRewardProgress(string type, Action<int> callback, Action<Exception> errorCallback)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback))
                return;

            // The profile's own application_id is used in the path, not Settings.ApplicationID.
            var profile = ProfilesService.Instance.CurrentProfile;
            if (!ValidatorTools.ArgumentIsNotNull(profile, "current profile", errorCallback))
                return;

            if (!ValidatorTools.StringIsValidUUID(profile.id, "profile id", errorCallback))
                return;

            if (!ValidatorTools.StringIsValidUUID(profile.application_id, "application id", errorCallback))
                return;

            // Example: daily progress requests profiles, then the application id, then the profile
            // id, then "daily_reward_progress".
            var uri = this.BaseServiceUri;
            uri = attachUrlParameter(profile.application_id, uri);
            uri = attachUrlParameter(profile.id, uri);
            uri = attachUrlParameter(type, uri);

            PerformRequest(uri, HTTPMethods.Get, 
                delegate(IRequest request, IResponse response) 
                {
                    // Any status other than 200 becomes a ProtocolBrokenException before the body
                    // is read.
                    if (response.StatusCode != 200)
                    {
                        var exception = new ProtocolBrokenException("Expected 200 status code.");
                        CallbackTools.NotifyError(exception, errorCallback);
                        return;
                    }

                    int progress;
                    // The body must parse as a 32-bit integer: "3" gives 3, while "3.5" or an
                    // empty body fails.
                    if(Int32.TryParse(response.BodyAsText, out progress))
                    {
                        callback(progress);
                    }
                    else
                    {
                        var exception = new ProtocolBrokenException("Expected int value but received " + response.BodyAsText);
                        errorCallback(exception);
                    }
            }, errorCallback, null, null, false);
        }

        /// <summary>
        /// Same validation and path building as the progress helper, but the text response is
        /// turned into the typed result.
        /// </summary>
        private void GetPeriodicRewardResetTime(string type, Action<Belvinia.Entities.PeriodicRewardResetInfo> callback, Action<Exception> errorCallback)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback))
                return;

            var profile = ProfilesService.Instance.CurrentProfile;
            if (!ValidatorTools.ArgumentIsNotNull(profile, "current profile", errorCallback))
                return;

            if (!ValidatorTools.StringIsValidUUID(profile.id, "profile id", errorCallback))
                return;

            if (!ValidatorTools.StringIsValidUUID(profile.application_id, "application id", errorCallback))
                return;

            var uri = this.BaseServiceUri;
            uri = attachUrlParameter(profile.application_id, uri);
            uri = attachUrlParameter(profile.id, uri);
            uri = attachUrlParameter(type, uri);

            // convertToStringCallback yields a string handler that builds the typed result from
            // the response text; _processResponseAsText passes that text on.
            var innerCallback = this.convertToStringCallback(callback);

            PerformRequest(uri, HTTPMethods.Get, delegate(IRequest request, IResponse response) {
                _processResponseAsText(request, response, (text)=>
                    {
                        innerCallback(text);
                    }, errorCallback);
            }, errorCallback, null, null, false);
        }

        /// <summary>
        /// Has no callback check, unlike the other two helpers. The POST response is processed as
        /// text and converted into a PeriodicReward.
        /// </summary>
        private void GetPeriodicReward(string type, Action<PeriodicReward> callback, Action<Exception> errorCallback)
        {
            var profile = ProfilesService.Instance.CurrentProfile;
            if (!ValidatorTools.ArgumentIsNotNull(profile, "current profile", errorCallback))
                return;

            if (!ValidatorTools.StringIsValidUUID(profile.id, "profile id", errorCallback))
                return;

            if (!ValidatorTools.StringIsValidUUID(profile.application_id, "application id", errorCallback))
                return;

            var uri = this.BaseServiceUri;
            uri = attachUrlParameter(profile.application_id, uri);
            uri = attachUrlParameter(profile.id, uri);
            uri = attachUrlParameter(type, uri);

            var innerCallback = this.convertToStringCallback(callback);

            PerformRequest(uri, HTTPMethods.Post, delegate(IRequest request, IResponse response) {
                _processPostResponseAsText(request, response, (text)=>
                    {
                        innerCallback(text);
                    }, errorCallback, false);
            }, errorCallback, null, null, false);
        }
    }
}
