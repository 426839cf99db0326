using System;
using System.Collections.Generic;
using Belvinia.Entities;
using Belvinia.Request;
using System.Linq;

namespace Belvinia.Services
{
	/// <summary>
	/// Service that allows to manage leagues and scores inside them
	/// </summary>
	public class LeagueService : PlayliveService, ILeagueService
	{
		/// <summary>
		/// Lazily created on the first Instance read and kept for the life of the process.
		/// </summary>
		static ILeagueService _instance;

		/// <summary>
		/// Constructor
		/// </summary>
		public LeagueService()
		{
			SessionsService = Belvinia.Services.SessionsService.Instance;
		}

		/// <summary>
		/// Gets the base service URI.
		/// </summary>
		/// <value>The base service URI.</value>
		protected override string BaseServiceUri {
			// League paths start here, followed by application ID and then profile ID.
			get { return "leagues";}
		}

		/// <summary>
		/// Returns unique Instance of the Service
		/// </summary>
		public static ILeagueService Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new LeagueService();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Submits the score to league
		/// 
		/// If score is lower than best score, new score isn't submitted
		/// 
		/// If user doesn't have a league, new one will be created and user assigned to it
		/// 
		/// If user has a league, but league is expired, it will be archived and new one will be created,
		/// if it's last league for app, user will be leftin current league as long as there is no league for app
		/// </summary>
		/// <param name="profileId">Profile identifier.</param>
		/// <param name="applicationId">Application identifier.</param>
		/// <param name="value">Score value.</param>
		/// <param name="callback">Callback with score.</param>
		/// <param name="errorCallback">Error callback.</param>
		public void SubmitScore(string profileId, string applicationId, int value, Action<Score> callback, Action<Exception> errorCallback)
		{
			// Both IDs must be valid UUIDs; either failure returns before the submission is built.
			if (!ValidatorTools.StringIsValidUUID (profileId, "profileId", errorCallback)) {
				return;
			}

			if (!ValidatorTools.StringIsValidUUID (applicationId, "applicationId", errorCallback)) {
				return;
			}

			ScoreSubmission submission = new ScoreSubmission {
				application_id = applicationId,
				profile_id = profileId
			};

			submission.value = value;

			// The response is parsed as a single Score and handed to callback.
			Create (submission, json => {
				Score responseScore = EntityFactory<Score>.Create (json);
				callback(responseScore);
			
			}, errorCallback);
		}

		/// <summary>
		/// Views the league scores.
		/// </summary>
		/// <param name="profileId">Profile identifier.</param>
		/// <param name="applicationId">Application identifier.</param>
		/// <param name="callback">Callback with scores.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="additionalProfileFields">Additional profile fields.</param>
		public void ViewLeagueScores(string profileId, string applicationId, Action<Score[]> callback, Action<Exception> errorCallback, IEnumerable<string> additionalProfileFields = null) {
			// ID validation happens inside getScores, so invalid IDs are reported there and no
			// request is sent.
			getScores (profileId, applicationId, (request, response) => {

				// Only a 200 status with a non-empty body is parsed; anything else becomes a
				// ProtocolBrokenException.
				if (!isValidResponse (response.BodyAsText, response.StatusCode, errorCallback)) {
					return;
				}

				Score[] scores = Belvinia.Entities.EntityFactory<Score>.CreateArray (response.BodyAsText);
				callback (scores);

			}, errorCallback, additionalProfileFields);
		}

		/// <summary>
		/// Views the league scores with profiles.
		/// </summary>
		/// <param name="profileId">Profile identifier.</param>
		/// <param name="applicationId">Application identifier.</param>
		/// <param name="callback">Callback with scores.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="additionalProfileFields">Additional profile fields.</param>
		/// <typeparam name="TProfile">Profile's type.</typeparam>
		public void ViewLeagueScores<TProfile>(string profileId, string applicationId, Action<Score<TProfile>[]> callback, Action<Exception> errorCallback, IEnumerable<string> additionalProfileFields = null)
		where TProfile : AbstractProfile, new() {
			getScores (profileId, applicationId, (request, response) => {

				if (!isValidResponse (response.BodyAsText, response.StatusCode, errorCallback)) {
					return;
				}

				Score<TProfile>[] scores = Belvinia.Entities.EntityFactory<Score<TProfile>>.CreateArray (response.BodyAsText);
				callback (scores);

			}, errorCallback, additionalProfileFields);
		}

		// Get information about leagues user is currently participating in for particular app
		// This endpoint will return a list of the leagues a user is currently participating in, 
		// for particular app. A list is used, because in theory, the user might be a part of 
		// more than one league at a time.
		// Parameters:
		// 	* app_uuid
		// 	* play_uuid
		public void GetLeagueInfo(string profileId, string applicationId, Action<LeagueInfo> callback, Action<Exception> errorCallback) {
			// Checks run callback first, then profile ID, then application ID.
			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) {
				return;
			}

			if (!ValidatorTools.StringIsValidUUID (profileId, "profile id", errorCallback)) {
				return;
			}

			if (!ValidatorTools.StringIsValidUUID (applicationId, "application id", errorCallback)) {
				return;
			}

			// The path is application ID, profile ID, then "players_league", in that order.
			string uriString = attachUrlParameter (applicationId, BaseServiceUri);
			uriString = attachUrlParameter (profileId, uriString);
			uriString = attachUrlParameter ("players_league", uriString);

			PerformRequest (
				uriString,
				BestHTTP.HTTPMethods.Get, 
				(request, response) => {
			    	_processResponseAsText(request, response, body => {
						ParseLeagueInfo(body, callback, errorCallback);
					}, errorCallback);
			}, errorCallback);
		}

		private void ParseLeagueInfo(string body, Action<LeagueInfo> callback, Action<Exception> error) {
			// The try block also wraps callback(infos[0]), so an exception thrown inside the
			// caller's callback is routed to the error callback too.
			try {
				LeagueInfo[] infos = EntityFactory<LeagueInfo>.CreateArray (body);

				// An empty list means the profile is in no league for this app; it is reported as
				// a NotQualified error rather than passed on as null.
				if (infos.Length == 0) {
					var ex = new BaseException("/invalid-operation/not-qualified", 405, "NotQualified");
					CallbackTools.NotifyError(ex, error);
				} else {
					// Only the first league is returned, although the server may list several.
					callback(infos[0]);
				}
					
			} catch (Exception exception) {
				CallbackTools.NotifyError (exception, error);
			}
		}

		private void getScores (
			string profileId,
			string applicationId,
			Action<IRequest, IResponse> callback,
			Action<Exception> errorCallback,
			IEnumerable<string> additionalProfileFields = null
		) {
			// Both IDs are validated before the URI is built; on failure no request is made.
			if (!ValidatorTools.StringIsValidUUID (profileId, "profileId", errorCallback)) {
				return;
			}

			if (!ValidatorTools.StringIsValidUUID (applicationId, "applicationId", errorCallback)) {
				return;
			}

			string uriString = attachUrlParameter (applicationId, BaseServiceUri);
			uriString = attachUrlParameter (profileId, uriString);

			// To include profile data in the response at DB level you can use join.profiles url parameter. 
			// It has an array of the profile fields you want to join in the response.
			// You can still select specfic data fields in the array
			// join.profiles=data.profession,data.age,data.gender
			if (additionalProfileFields != null && additionalProfileFields.Count() > 0) {
				var fieldsList = new List<string>(additionalProfileFields);
				var query = "join.profiles=" + string.Join (",", fieldsList.ToArray());
				uriString = attachQueryString (query, uriString);
			}

			PerformRequest (
				uriString,
				BestHTTP.HTTPMethods.Get, 
				callback,
				errorCallback);
		}

		private bool isValidResponse(string body, uint responseCode, Action<Exception> errorCallback) {
			// Only exactly 200 passes; any other code, 201 or 204 included, is treated as a broken
			// protocol.
			if (responseCode != 200) {
				CallbackTools.NotifyError (new ProtocolBrokenException ("Server returned invalid status code(Expected 200)."), errorCallback);
				return false;
			}

			if (string.IsNullOrEmpty (body)) {
				CallbackTools.NotifyError (new ProtocolBrokenException ("Empty body returned back from the server"), errorCallback);
				return false;
			}

			return true;
		}
	}
}
