using System;
using Belvinia.Entities;
using Belvinia.Request;

namespace Belvinia.Services
{
	/// <summary>
	/// Service, that allows to manage information about mini game's leaderboards, as well as get list of players,
	/// that are placed on leaderboard and their scores
	/// </summary>
	public class LeaderboardsService : PlayliveService, ILeaderboardsService
	{
		/// <summary>
		/// Lazily created singleton; ResetInstance drops it, and CurrentLeaderboard with it,
		/// because that state lives on the instance.
		/// </summary>
		static ILeaderboardsService _instance;

		/// <summary>
		/// Constructor
		/// </summary>
		public LeaderboardsService() : base()
		{
			// Collaborators are captured once at construction; reset this service to pick up newly
			// reset ones.
			ScoresService = Belvinia.Services.ScoresService.Instance;
			SessionsService = Belvinia.Services.SessionsService.Instance;
			ProfilesService = Belvinia.Services.ProfilesService.Instance;
		}

		/// <summary>
		/// Singleton accessor
		/// </summary>
		public static ILeaderboardsService Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new LeaderboardsService();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Resets the instance.
		/// </summary>
		public static void ResetInstance() {
			_instance = null;
		}

		/// <summary>
		/// Gets or sets the scores service.
		/// </summary>
		/// <value>The scores service.</value>
		public IScoresService ScoresService { get; set; }

		/// <summary>
		/// Gets or sets the profiles service.
		/// </summary>
		/// <value>The profiles service.</value>
		public IProfilesService ProfilesService { get; set; }

		/// <summary>
		/// Current leaderboard
		/// </summary>
		public Leaderboard CurrentLeaderboard { get; set; }

		/// <summary>
		/// Service's URL
		/// </summary>
		protected override string BaseServiceUri {
			// Leaderboard queries go through the base Get against this resource.
			get { return "leaderboards";}
		}

		/// <summary>
		/// Gets the leaderboards
		/// 
		/// See parameters "criteria" description for details
		/// </summary>
		/// <param name="criteria">Search criteria.
		/// 
		/// <code>new Criteria()
		///     .Filters.AddSimpleValueFilter ("name", "Leaderboard");</code>
		/// </param>
		/// <param name="callback">Callback with leaderboards</param>
		/// <param name="errorCallback">Error callback</param>
		public void Get(Criteria criteria, Action<Leaderboard[]> callback, Action<Exception> errorCallback = null)
		{
			// Both checks run before the session check, so a missing argument is reported even
			// without a session.
			if (!ValidatorTools.ArgumentIsNotNull (criteria, "criteria", errorCallback)) {
				return;
			}

			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) {
				return;
			}

			// A valid session is required before CurrentSession.application_id is read on the next
			// step.
			if (!checkSession (errorCallback)) {
				return;
			}

			// The filter is added to the caller's own Criteria object, so a criteria reused across
			// calls carries it into every later call.
			criteria.Filters.AddSimpleValueFilter ("application_id", SessionsService.CurrentSession.application_id);
	
			// This calls the base overload that returns raw response text, which is then parsed
			// into an array of leaderboards.
			Get(criteria,
		        responseText => {
			        callback(EntityFactory<Leaderboard>.CreateArray(responseText));
			    }, errorCallback);
		}

		/// <summary>
		/// Gets the Leaderboard by name 
		/// 
		/// Wraps Get(Criteria criteria, Action<Leaderboard[]> callback, Action<Exception> errorCallback = null) API
		/// </summary>
		/// <param name="name">Name of leaderboard.</param>
		/// <param name="callback">Callback with single leaderboard.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="setAsCurrent">If set to <c>true</c> sets retrieved leaderboard as current.</param>
		public void GetSingleByName(string name, Action<Leaderboard> callback, Action<Exception> errorCallback = null, bool setAsCurrent = false)
		{
			// The field name "name" doubles as the argument name in the validation error.
			_getByUniqueField (name, "name", callback, errorCallback, setAsCurrent);
		}

		/// <summary>
		/// Gets the leaderboard by ID.
		/// 
		/// Wraps Get(Criteria criteria, Action<Leaderboard[]> callback, Action<Exception> errorCallback = null) API
		/// </summary>
		/// <param name="id">ID.</param>
		/// <param name="callback">Callback with single leaderboard.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="setAsCurrent">If set to <c>true</c> sets retrieved leaderboard as current.</param>
		public void GetSingleByID(string id, Action<Leaderboard> callback, Action<Exception> errorCallback = null, bool setAsCurrent = false)
		{
			_getByUniqueField (id, "id", callback, errorCallback, setAsCurrent);
		}

		/// <summary>
		/// Gets the scores for current leaderboard
		/// </summary>
		/// <param name="callback">Callback with scores of users that places at current leaderboard.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="limit">Limit, 20 by default.</param>
		/// <param name="offset">Offset, 0 by default.</param>
		/// <param name="additionalProfileFields">Additional profile fields to fill. Example: "profile.data.name"</param>
		public void GetScores (Action<Score []> callback, Action<Exception> errorCallback = null, uint? limit = null, uint? offset = null, System.Collections.Generic.IEnumerable<string> additionalProfileFields = null)
		{
			// The callback is checked before the current leaderboard, so a missing callback is the
			// error reported first.
			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) {
				return;
			}

			// A null result means the missing-leaderboard error has already gone to errorCallback.
			Leaderboard leaderboard = _getCurrentLeaderboardOrNullAndNotifyError (errorCallback);
			if (leaderboard == null) {
				return;
			}

			// limit and offset are passed through unchanged; null leaves the choice to
			// ScoresService.
			ScoresService.Get (CurrentLeaderboard.id, callback, errorCallback, limit, offset, additionalProfileFields);
		}

		/// <summary>
		/// Gets the scores for current leaderboard
		/// </summary>
		/// <param name="callback">Callback with scores of users that places at current leaderboard.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="limit">Limit, 20 by default.</param>
		/// <param name="offset">Offset, 0 by default.</param>
		/// <param name="additionalProfileFields">Additional profile fields to fill. Example: "profile.data.name"</param>
		/// <typeparam name="TProfile">Profile's type.</typeparam>
		public void GetScores<TProfile> (Action<Score<TProfile> []> callback, Action<Exception> errorCallback = null, uint? limit = null, uint? offset = null, System.Collections.Generic.IEnumerable<string> additionalProfileFields = null)
		where TProfile : AbstractProfile, new() {
			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) {
				return;
			}

			Leaderboard leaderboard = _getCurrentLeaderboardOrNullAndNotifyError (errorCallback);
			if (leaderboard == null) {
				return;
			}

			ScoresService.Get<TProfile> (CurrentLeaderboard.id, callback, errorCallback, limit, offset, additionalProfileFields);
		}

		/// <summary>
		/// Gets friends scores for current leaderboard
		/// 
		/// This method is client-driven, so, it gets friends list and does necessary score search internally
		/// </summary>
		/// <param name="friendRelationID">Friend relation ID.</param>
		/// <param name="callback">Callback with scores of users that places at current leaderboard and</param>
		///         are marked as friends with current user
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="limit">Limit, 20 by default.</param>
		/// <param name="offset">Offset, 0 by default.</param>
		/// <param name="additionalProfileFields">Additional profile fields to fill. Example: "profile.data.name"</param>
		public void GetFriendsScores (
			string friendRelationID,
			Action<Score []> callback,
			Action<Exception> errorCallback = null,
			uint? limit = null,
			uint? offset = null,
			System.Collections.Generic.IEnumerable<string> additionalProfileFields = null
		) {
			// Checks run in order: relation ID, callback, then current leaderboard; the first
			// failure is the only one reported.
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (friendRelationID, "friendRelationID", errorCallback)) {
				return;
			}

			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) {
				return;
			}

			Leaderboard leaderboard = _getCurrentLeaderboardOrNullAndNotifyError (errorCallback);
			if (leaderboard == null) {
				return;
			}

			ScoresService.GetFriends (
				CurrentLeaderboard.id,
				friendRelationID,
				callback,
				errorCallback,
				limit,
				offset,
				additionalProfileFields
			);
		}

		/// <summary>
		/// Gets friends scores for current leaderboard
		/// 
		/// This method is client-driven, so, it gets friends list and does necessary score search internally
		/// </summary>
		/// <param name="friendRelationID">Friend relation ID.</param>
		/// <param name="callback">Callback with scores of users that places at current leaderboard and</param>
		/// are marked as friends with current user
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="limit">Limit, 20 by default.</param>
		/// <param name="offset">Offset, 0 by default.</param>
		/// <param name="additionalProfileFields">Additional profile fields to fill. Example: "profile.data.name"</param>
		/// <typeparam name="TProfile">Profile's type</typeparam>
		public void GetFriendsScores<TProfile>(
			string friendRelationID,
			Action<Score<TProfile> []> callback,
			Action<Exception> errorCallback = null,
			uint? limit = null,
			uint? offset = null,
			System.Collections.Generic.IEnumerable<string> additionalProfileFields = null
		)
		where TProfile : AbstractProfile, new() {
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (friendRelationID, "friendRelationID", errorCallback)) {
				return;
			}

			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) {
				return;
			}

			Leaderboard leaderboard = _getCurrentLeaderboardOrNullAndNotifyError (errorCallback);
			if (leaderboard == null) {
				return;
			}

			ScoresService.GetFriends <TProfile> (
				CurrentLeaderboard.id,
				friendRelationID,
				callback,
				errorCallback,
				limit,
				offset,
				additionalProfileFields
			);
		}

		/// <summary>
		/// Gets the single score by profile ID for current leaderboard, empty entity if there is no score.
		/// </summary>
		/// <param name="profileID">Profile's ID.</param>
		/// <param name="callback">Callback with score.</param>
		/// <param name="errorCallback">Error callback.</param>
		public void GetScore (string profileID, Action<Score> callback, Action<Exception> errorCallback = null) {
			// Order of checks: callback, profile ID, current leaderboard; each failure returns
			// before the next.
			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) {
				return;
			}

			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (profileID, "profileID", errorCallback)) {
				return;
			}

			Leaderboard leaderboard = _getCurrentLeaderboardOrNullAndNotifyError (errorCallback);
			if (leaderboard == null) {
				return;
			}

			ScoresService.Get (CurrentLeaderboard.id, profileID, callback, errorCallback);
		}

		/// <summary>
		/// Gets my score.
		/// </summary>
		/// <param name="callback">Callback with score for current user.</param>
		/// <param name="errorCallback">Error callback.</param>
		public void GetMyScore (Action<Score> callback, Action<Exception> errorCallback = null) {
			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) {
				return;
			}

			// The current leaderboard is checked later inside GetScore, after the profile check.
			AbstractProfile profile = _getCurrentProfileOrNullAndNotifyError (errorCallback);
			if (profile == null) {
				return;
			}

			GetScore (profile.id, callback, errorCallback);
		}

		/// <summary>
		/// Submits the score for current leaderboard for current profile.
		/// </summary>
		/// <param name="value">Score value.</param>
		/// <param name="callback">Callback with score.</param>
		/// <param name="errorCallback">Error callback.</param>
		public void SubmitScore(int value, Action<Score> callback, Action<Exception> errorCallback = null)
		{
			// Both lookups run before either result is checked, so with neither set, errorCallback
			// can be invoked more than once.
			Leaderboard leaderboard = _getCurrentLeaderboardOrNullAndNotifyError (errorCallback);
			AbstractProfile profile = _getCurrentProfileOrNullAndNotifyError (errorCallback);

			if (profile == null || leaderboard == null) {
				return;
			}

			ScoresService.Submit (CurrentLeaderboard.id, profile.id, value, callback, errorCallback);
		}

		/// <summary>
		/// Deletes the score for current user.
		/// </summary>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		public void DeleteScore (Action callback, Action<Exception> errorCallback = null) {
			// As in SubmitScore, both lookups run before the combined null check.
			Leaderboard leaderboard = _getCurrentLeaderboardOrNullAndNotifyError (errorCallback);
			AbstractProfile profile = _getCurrentProfileOrNullAndNotifyError (errorCallback);

			if (profile == null || leaderboard == null) {
				return;
			}

			ScoresService.Delete (CurrentLeaderboard.id, profile.id, callback, errorCallback);
		}

		/// <summary>
		/// Gets the scores count
		/// </summary>
		/// <param name="callback">Callback with scores count.</param>
		/// <param name="errorCallback">Error callback.</param>
		public void Count(Action<uint> callback, Action<Exception> errorCallback = null)
		{
			// With no current leaderboard the error is already reported and the callback is never
			// invoked.
			Leaderboard leaderboard = _getCurrentLeaderboardOrNullAndNotifyError (errorCallback);

			if (leaderboard != null) {
				ScoresService.Count (leaderboard.id, callback, errorCallback);
			}
		}

		private AbstractProfile _getCurrentProfileOrNullAndNotifyError (Action<Exception> errorCallback) {
			return ProfilesService.GetCurrentProfileOrNullAndNotifyError<AbstractProfile>(errorCallback);
		}

		private Leaderboard _getCurrentLeaderboardOrNullAndNotifyError (Action<Exception> errorCallback) {
			// The error is reported but the null is still returned; callers must check the result
			// themselves.
			if (CurrentLeaderboard == null) {
				CallbackTools.NotifyError (
					new InvalidSDKUsageException ("Current Leaderboard not set. Set current leaderboard " +
												"or use score service directly."),
					errorCallback
					);
			}
			
			return CurrentLeaderboard;
		}

		private void _getSingleLeaderboardFromListAndSetAsCurrent (
			Action<Leaderboard> callback,
			Action<Exception> errorCallback, bool setAsCurrent,
			Leaderboard[] leaderboards
		) {
			// An empty result becomes an UndefinedObjectException, and the success callback is not
			// invoked.
			if (leaderboards.Length < 1) {
				CallbackTools.NotifyError(
					new UndefinedObjectException ("Leaderboard not found"),
					errorCallback
				);

				return;
			}
			
			// Only the first match is used, whether or not it becomes current; any further matches
			// are ignored.
			if (setAsCurrent) {
				CurrentLeaderboard = leaderboards [0];
			}

			callback (leaderboards [0]);
		}

		void _getByUniqueField (string fieldValue, string fieldName, Action<Leaderboard> callback, Action<Exception> errorCallback, bool setAsCurrent)
		{
			// fieldName serves both as the filter key and as the argument name in the validation
			// error.
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (fieldValue, fieldName, errorCallback)) {
				return;
			}

			Criteria criteria = new Criteria ();
			// Get also adds the session's application_id filter, so this lookup is limited to the
			// current application.
			criteria.Filters.AddSimpleValueFilter (fieldName, fieldValue);
			Get (criteria,
			     	leaderboards => {
					_getSingleLeaderboardFromListAndSetAsCurrent (callback, errorCallback, setAsCurrent, leaderboards);
				}, errorCallback);
		}
	}
}
