/*
 * Reads and writes the achievement progress of a player profile. Calls made without a profile id
 * first resolve the current profile through ProfilesService, then pass its id to the matching
 * overload. Those overloads check the session and their arguments before any request is built.
 * They supply application_id and id as filters, matching the placeholders in BaseServiceUri.
 */
namespace Belvinia.Services
{
	using System;
	using System.Collections.Generic;
	using BestHTTP;

	using Request;
	using Entities;

	public class AchievementsService : PlayliveService, IAchievementsService
	{
		/// <summary>
		/// Created lazily on first access to Instance and kept until ResetInstance clears it.
		/// </summary>
		private static IAchievementsService _instance;

		public AchievementsService()
		{
			// Both service references are taken once, here, so an instance keeps the services that
			// existed when it was built even if those are reset later.
			SessionsService = Services.SessionsService.Instance;
			ProfilesService = Services.ProfilesService.Instance;
		}

		public static IAchievementsService Instance
		{
			get
			{
				if (_instance == null)
					_instance = new AchievementsService();

				return _instance;
			}
		}

		/// <summary>
		/// Warning: 
		/// Resetting the instance could lead to (probably) thrown exceptions in the Playlive service.
		/// </summary>
		public static void ResetInstance()
		{
			_instance = null;
		}

		public IProfilesService ProfilesService { get; set; }

		protected override string BaseServiceUri { get { return "profiles/{application_id}/{id}/achievements"; } }

		public void Get(Action<AchievementProgress> callback, Action<Exception> errorCallback = null)
		{
            AbstractProfile currentProfile = ProfilesService
                .GetCurrentProfileOrNullAndNotifyError<AbstractProfile>(errorCallback);
            // With no current profile the call stops here and sends no request.
            if (currentProfile == null) {
                return;
            }
            Get(currentProfile.id, callback, errorCallback);
		}

		/// <summary>
		/// Gets achievements of a given profile.
		/// </summary>
		public void Get(string profileID, Action<AchievementProgress> callback, Action<Exception> errorCallback = null)
		{
            // The checks run in order: session, then profile id, then callback; the first that
            // fails stops the call.
            if (!checkSession(errorCallback, true))
            {
                return;
            }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(profileID, "profileID", errorCallback))
            {
                return;
            }
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback))
            {
                return;
            }

			Criteria criteria = new Criteria();
			// The application id comes from the current session, which the check above has ensured
			// exists.
			criteria.Filters.AddSimpleValueFilter("application_id", SessionsService.CurrentSession.application_id);
			criteria.Filters.AddSimpleValueFilter("id", profileID);

			Get(criteria, (text) => {
                callback(EntityFactory<AchievementProgress>.Create(text, false));
			}, errorCallback, true);
		}

		/// <summary>
		/// Updates achievements for a profile.
		/// </summary>
		public void Update(AchievementProgress.ProgressCollection progress, Action<Exception> errorCallback = null, Action callback = null)
		{
            // The lookup asks for a Profile, and its result is cast to Profile for the id.
            Profile activeProfile = (Profile)ProfilesService
                .GetCurrentProfileOrNullAndNotifyError<Profile>(errorCallback);

            if (activeProfile == null)
            {
                return;
            }

            Update(activeProfile.id, progress, errorCallback, callback);
		}

		/// <summary>
		/// Updates achievements for a profile.
		/// </summary>
		public void Update(string profileID, AchievementProgress.ProgressCollection progress, Action<Exception> errorCallback = null, Action callback = null)
		{
            if (!checkSession(errorCallback, true))
            {
                return;
            }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(profileID, "profileID", errorCallback))
            {
                return;
            }
            if (!ValidatorTools.ArgumentIsNotNull(progress, "progress", errorCallback))
            {
                return;
            }

			// The server receives the progress wrapped in an object under the key "progress".
			Dictionary<string, AchievementProgress.ProgressCollection> data = 
				new Dictionary<string, AchievementProgress.ProgressCollection>() 
				{ {"progress", progress} };

			string body = JSONConverter.ToJSON(data);

			// Sends the JSON body together with the session's application id.
			Update(profileID, body, errorCallback, SessionsService.CurrentSession.application_id, callback);
		}
			
	}//cls
}
