using Belvinia.Request;
using System;
using Belvinia.Entities;
using BestHTTP;

namespace Belvinia.Services
{
	/// <summary>
	/// Service responsible to implement IDailyReward
	/// </summary>
	public class DailyRewardService : PlayliveService, IDailyRewardService
	{
		private static DailyRewardService instance;

		/// <summary>
		/// Initializes a new instance of the <see cref="DailyRewardService"/> class.
		/// </summary>
		public DailyRewardService():base()
		{
			// Sharing the SessionsService singleton lets these requests carry the current
			// session's Authorization header.
			SessionsService = Belvinia.Services.SessionsService.Instance;
		}	

		/// <summary>
		/// Gets the shared singleton instance.
		/// </summary>
		/// <value>The instance.</value>
		public static IDailyRewardService Instance
		{
			get
			{
				if(null == instance)
				{
					instance = new DailyRewardService();
				}
				return instance;
			}
		}

		/// <summary>
		/// Gets the base service URI.
		/// </summary>
		/// <value>The base service URI.</value>
		protected override string BaseServiceUri
		{
			get
			{
				return "profiles";
			}
		}

		/// <summary>
		/// Returns the daily reward for the current profile
		/// </summary>
		public void GetDailyReward(Action<DailyReward> callback, Action<Exception> errorCallback)
		{
			AbstractProfile currentProfile = ProfilesService.Instance.CurrentProfile;
			// Checks run in this order; the first failure reports through errorCallback and stops
			// the call.
			if (!ValidatorTools.ArgumentIsNotNull(currentProfile, "current profile", errorCallback, true))
			{
				return;
			}

			if (!ValidatorTools.StringIsValidUUID(currentProfile.id, "profile id", errorCallback, true))
			{
				return;
			}

			if (!ValidatorTools.StringIsValidUUID(currentProfile.application_id, "application id", errorCallback, true))
			{
				return;
			}

			var uri = this.BaseServiceUri;

			// Builds 'profiles/{application_id}/{id}/daily_reward' from the current profile's
			// values.
			uri = this.attachUrlParameter(currentProfile.application_id, uri);
			uri = this.attachUrlParameter(currentProfile.id, uri);
			uri = this.attachUrlParameter("daily_reward", uri);

			var innerCallback = convertToStringCallback(callback);

			this.PerformRequest(uri, HTTPMethods.Post,
			(request,response) =>
			{
				this._processPostResponseAsText(request,response, innerCallback, errorCallback, false);
			},
			errorCallback);
		}
	}
}
