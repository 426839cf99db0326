using System;
using System.Collections.Generic;
using System.Linq;

using Belvinia.Entities;
using Belvinia.Services;

namespace Belvinia.Managers
{
	/// <summary>
	/// Friends relation manager class implementing the <see cref="IFriendsManager"/> interface.
	/// </summary>
	public class FriendsManager : IFriendsManager
	{
		private static IFriendsManager _instance;

		/// <summary>
		/// Default constructor. Initializes relations manager, relations service and profiles service.
		/// Intended to use as singleton via "<see cref="FriendsManager.Instance"/>"
		/// </summary>
		public FriendsManager()
		{
			ProfilesService = Services.ProfilesService.Instance;
			// Each manager owns its RelationsManager, so the cached friend list id lives and dies
			// with this instance.
			this.RelationsManager = new RelationsManager<Friend> ();
		}

		/// <summary>
		/// Returns a singleton instance of <see cref="FriendsManager"/> created at the first call.
		/// </summary>
		/// <returns>
		/// Returns a <see cref="FriendsManager"/> singleton instance
		/// </returns>
		public static IFriendsManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new FriendsManager ();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Resets the singleton instance of <see cref="FriendsManager"/>.
		/// </summary>
		public static void ResetInstance()
		{
			// The next Instance call builds a fresh manager with its own RelationsManager and no
			// relation id, so the friend list is looked up again.
			FriendsManager._instance = null;
		}

		/// <summary>
		/// Relations manager of friend elements. Inherited from <see cref="IFriendsManager.RelationsManager"/>.
		/// </summary>
		/// <value>
		/// The friend relations manager.
		/// </value>
		public IRelationsManager<Friend> RelationsManager { get; set; }

		/// <summary>
		/// Profiles service. Inherited from <see cref="IFriendsManager.ProfilesService"/>.
		/// </summary>
		/// <value>
		/// The profiles service.
		/// </value>
		public IProfilesService ProfilesService { get; set; }

		/// <summary>
		/// Relations service. Inherited from <see cref="IFriendsManager.ProfilesService"/>.
		/// </summary>
		/// <value>
		/// The profiles service.
		/// </value>
		/// <see cref="IRelationsManager{TRelationElement}.RelationsService"/>
		public IRelationsService RelationsService { 
			// Forwards to RelationsManager, so RelationsManager must be assigned before this
			// property is read or set.
			get
			{
				return this.RelationsManager.RelationsService;
			}
			set
			{
				this.RelationsManager.RelationsService = value;
			}
		}
		/// <summary>
		/// Current unique identifier (UUID) of relation, which is also known as friend list id.
		/// Inherited from <see cref="IFriendsManager.CurrentRelationID"/>.
		/// </summary>
		/// <value>
		/// The current friend list id.
		/// </value>
		public string CurrentRelationID { 
			get
			{
				return this.RelationsManager.CurrentRelationID;
			}
			set
			{
				this.RelationsManager.CurrentRelationID = value;
			}
		}

		/// <summary>
		/// Retrieves the friends list data. Implementation of <see cref="IFriendsManager.Get"/>.
		/// </summary>
		/// <param name="callback">
		/// <para>
		/// Callback invoked when the Playlive service answers the request successfully.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action{Friend[]}"/>.
		/// </para>
		/// </param>
		/// <param name="errorCallback">
		/// <para>
		/// Optional error callback invoked if the Playlive service answers the request
		/// with an error. 
		/// </para>
		/// <para>
		/// By default uses <see cref="DefaultCallbacks.OnError"/>.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action{Exception}"/>.
		/// </para>
		/// </param>
		/// <see cref="IFriendsManager.Get"/>
		public void Get(Action<Friend[]> callback, Action<Exception> errorCallback = null)
		{
			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) { return; }

			// An id failing UUID validation, including the initial null, triggers a lookup. A
			// found id is stored, so later calls skip the lookup. If no list exists, errorCallback
			// receives UndefinedObjectException and nothing is created.
			if (ValidatorTools.StringIsValidUUID(this.CurrentRelationID, String.Empty)) {
				// Friend list already known, just retrieve relations
				this.RelationsManager.Get (callback, errorCallback);
			} else {
				// Friend list not known for the current profile, find existing relation or call back empty array
				this.FindExistingFriendRelation (
					(string foundID) => {
						// Friend list was found, assign and use it
						this.CurrentRelationID = foundID;
						// CurrentRelationID is assigned first because RelationsManager.Get reads
						// it itself. The setter throws if the found id fails UUID validation.
						this.RelationsManager.Get (callback, errorCallback);
					}, // end <callback>
					errorCallback
				); // end <friendsService.FindExistingFriendRelation>
			}
		}

		/// <summary>
		/// Adds a single friend into the current profile friend list. Implementation of <see cref="IFriendsManager.Add"/>.
		/// </summary>
		/// <param name="friendProfileID">
		/// <para>
		/// The unique profile id (UUID) of a new friend profile to be added.
		/// </para>
		/// </param>
		/// <param name="callback">
		/// <para>
		/// Callback invoked when the Playlive service answers the request successfully.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action{Friend}"/>.
		/// </para>
		/// </param>
		/// <param name="errorCallback">
		/// <para>
		/// Optional error callback invoked if the Playlive service answers the request
		/// with an error. 
		/// </para>
		/// <para>
		/// By default uses <see cref="DefaultCallbacks.OnError"/>.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action{Exception}"/>.
		/// </para>
		/// </param>
		/// <see cref="IFriendsManager.Add"/>
		public void Add(string friendProfileID, Action<Friend> callback, Action<Exception> errorCallback = null)
		{
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (friendProfileID, "friendProfileID", errorCallback)) { return; }
			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) { return; }

			// Three outcomes: with a known id, add directly. With a list found on the server,
			// store its id and add. With no list, create one containing the owner and this friend.
			if (!ValidatorTools.StringIsValidUUID(this.CurrentRelationID, String.Empty)) {
				// Friend list not known for the current profile, find existing relation
				this.FindExistingFriendRelation (
					(string relationId) => {
						// Friend list was found, assign and use it
						this.CurrentRelationID = relationId;
						this.RelationsManager.Add (friendProfileID, callback, errorCallback);
					}, // end <callback>
					(Exception error) => {
						// Only UndefinedObjectException, which means no friend list exists yet,
						// leads to creating one. Any other lookup error goes to errorCallback.
						if (error is UndefinedObjectException) {
							// Friend list does not exist, call initialization, which will set <CurrentRelationID> for <this.relationsManager>
							List<string> friends = new List<string> { friendProfileID };
							this.InitializeFriendRelation(friends,
								(Friend[] addedRelationElements) => {
									// Index 0 is always the owner's element, so a length above 1
									// means the friend element was created. A length of 1 means
									// InitializeFriendRelation dropped the id because it was not a
									// valid UUID or equalled the current profile id. The new
									// relation id is still recorded and an error is reported.
									if (addedRelationElements.Length > 1) {
										this.FriendRelationInitialized(addedRelationElements, callback, null);
									} else {
										// With both callbacks null this only records the new
										// relation id.
										this.FriendRelationInitialized(addedRelationElements, null, null);
										CallbackTools.NotifyError (new ArgumentException ("Friend profile was not added", "friendProfileID"), errorCallback);
									}
								}, // end <initialize callback>
								errorCallback // initialize error callback
							); // end <this.InitializeFriendRelation>
						} // end <if>
						else {
							CallbackTools.NotifyError (error, errorCallback);
						} // end <else>
					}
				); // end <this.FindExistingFriendRelation>
			} // end <if>
			else {
				this.RelationsManager.Add (friendProfileID, callback, errorCallback);
			}
		}

		/// <summary>
		/// Adds multiple friends into the current profile friend list. Implementation of <see cref="IFriendsManager.AddMultiple"/>.
		/// </summary>
		/// <param name="friendProfileIDs">
		/// <para>
		/// Unique identifiers (UUIDs) of the friend profiles to be added in a enumerable collection of strings, such as <see cref="LinkedList{string}"/>.
		/// </para>
		/// </param>
		/// <param name="callback">
		/// <para>
		/// Callback invoked when the Playlive service answers the request successfully.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action{Friend[]}"/>.
		/// </para>
		/// </param>
		/// <param name="errorCallback">
		/// <para>
		/// Optional error callback invoked if the Playlive service answers the request
		/// with an error. 
		/// </para>
		/// <para>
		/// By default uses <see cref="DefaultCallbacks.OnError"/>.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action{Exception}"/>.
		/// </para>
		/// </param>
		/// <see cref="IFriendsManager.AddMultiple"/>
		public void AddMultiple(IEnumerable<string> friendProfileIDs, Action<Friend[]> callback, Action<Exception> errorCallback = null)
		{
			if (!ValidatorTools.EnumerableArgumentIsNotNullOrEmpty (friendProfileIDs, "friendProfileIDs", errorCallback)) { return; }
			if (!ValidatorTools.ArgumentIsNotNull (callback, "callback", errorCallback)) { return; }

			if (!ValidatorTools.StringIsValidUUID(this.CurrentRelationID, String.Empty)) {
				// Friend list not known for the current profile, find existing relation
				this.FindExistingFriendRelation (
					(string relationId) => {
						// Friend list was found, assign and use it
						this.CurrentRelationID = relationId;
						this.RelationsManager.AddMultiple (friendProfileIDs, callback, errorCallback);
					}, // end <callback>
					(Exception error) => {
						if (error is UndefinedObjectException) {
							// Friend list does not exist, call initialization, which will set <CurrentRelationID> for <this.relationsManager>
							this.InitializeFriendRelation(friendProfileIDs,
								(Friend[] addedRelationElements) => {
									// Created elements minus the owner's go to callback. Ids
									// dropped during initialization are silently missing from the
									// result.
									this.FriendRelationInitialized(addedRelationElements, null, callback);
								}, // end <initialize callback>
								errorCallback // initialize error callback
							); // end <this.InitializeFriendRelation>
						} // end <if>
						else {
							CallbackTools.NotifyError (error, errorCallback);
						} // end <else>
					}
				); // end <this.FindExistingFriendRelation>
			} // end <if>
			else {
				this.RelationsManager.AddMultiple (friendProfileIDs, callback, errorCallback);
			}
		}

		/// <summary>
		/// Removes a single friend from the current profile friend list. Implementation of <see cref="IFriendsManager.Remove"/>.
		/// </summary>
		/// <param name="friendProfileID">
		/// <para>
		/// The unique profile id (UUID) of a friend profile to be removed.
		/// </para>
		/// <para>
		/// The friend to remove <b>MUST</b> exist as a friend in the profile friend list.
		/// </para>
		/// </param>
		/// <param name="callback">
		/// <para>
		/// Optional callback invoked when the Playlive service answers the request successfully.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action"/>.
		/// </para>
		/// </param>
		/// <param name="errorCallback">
		/// <para>
		/// Optional error callback invoked if the Playlive service answers the request
		/// with an error. 
		/// </para>
		/// <para>
		/// By default uses <see cref="DefaultCallbacks.OnError"/>.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action{Exception}"/>.
		/// </para>
		/// </param>
		/// <see cref="IFriendsManager.Remove"/>
		public void Remove(string friendProfileID, Action callback = null, Action<Exception> errorCallback = null)
		{
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (friendProfileID, "friendProfileID", errorCallback)) { return; }

			// Unlike Add, a missing friend list is not created here. The lookup error, including
			// UndefinedObjectException, goes straight to errorCallback.
			if (!ValidatorTools.StringIsValidUUID(this.CurrentRelationID, String.Empty)) {
				this.FindExistingFriendRelation (
					relationId => {
						// Friend list exists, assign it and use it for removing
						this.CurrentRelationID = relationId;
						this.RelationsManager.Remove (friendProfileID, callback, errorCallback);
					}, // end <callback>
					errorCallback
				); // end <this.FindExistingFriendRelation>
			} // end <if>
			else {
				this.RelationsManager.Remove (friendProfileID, callback, errorCallback);
			}
		}

		/// <summary>
		/// Synchronizes the friends list. Implementation of <see cref="IFriendsManager.Synchronize"/>.
		/// Synchronization removes existing friends in profile friend list not listed in <paramref name="friendProfileIDs"/>
		/// and adds the friend profiles listed in <paramref name="friendProfileIDs"/> that are not yet part of the friend list.
		/// </summary>
		/// <param name="friendProfileIDs">
		/// <para>
		/// The unique profile id (UUID) of a friend profile to be removed.
		/// </para>
		/// <para>
		/// The friend to remove <b>MUST</b> exist as a friend in the profile friend list.
		/// </para>
		/// </param>
		/// <param name="callback">
		/// <para>
		/// Optional callback invoked when the Playlive service answers the request successfully.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action"/>.
		/// </para>
		/// </param>
		/// <param name="errorCallback">
		/// <para>
		/// Optional error callback invoked if the Playlive service answers the request
		/// with an error. 
		/// </para>
		/// <para>
		/// By default uses <see cref="DefaultCallbacks.OnError"/>.
		/// </para>
		/// <para>
		/// This callback is a function of <see cref="System.Action{Exception}"/>.
		/// </para>
		/// </param>
		/// <see cref="IFriendsManager.Synchronize"/>
		public void Synchronize(IEnumerable<string> friendProfileIDs, Action callback = null, Action<Exception> errorCallback = null)
		{
			AbstractProfile myProfile = this.ProfilesService.CurrentProfile;
			// Synchronize needs a current profile with a valid id before any request is made.
			if (!ValidatorTools.ArgumentIsNotNull(myProfile, "current profile", errorCallback)) { return; }
			if (!ValidatorTools.StringIsValidUUID(myProfile.id, "profile id", errorCallback)) { return; }
			if (!ValidatorTools.ArgumentIsNotNull(friendProfileIDs, "friendProfileIDs", errorCallback)) { return; }

			// Following ensures that current profile is first in the friend list relation
			// and saves a little bit of bandwith when syncing
			HashSet<string> temp = new HashSet<string>(friendProfileIDs);
			temp.Add(myProfile.id);

			if (ValidatorTools.StringIsValidUUID(this.CurrentRelationID, "friend relation id")) {
				// Friend relation id known, so referenced relations already exist.
				// The referenced relations are synchronized with the data just retrieved.
				this.RelationsManager.Synchronize (temp, callback, errorCallback);
			} 
			else {
				// Friend relation id is not known, so we try to capture it
				this.FindExistingFriendRelation (
					(string relationId) => {
						// Friend relation id was found, so assign and use it for synchronization
						this.CurrentRelationID = relationId;
						this.RelationsManager.Synchronize (temp, callback, errorCallback);
					}, // end <callback>
					(Exception error) => {
						if (error is UndefinedObjectException) {
							//Friend list does not exist, call initialization, which will set <CurrentRelationID> for <this.relationsManager>
							this.InitializeFriendRelation(friendProfileIDs,
								(Friend[] addedRelationElements) => {
									// Created elements are discarded; only the parameterless sync
									// callback is signalled.
									this.FriendRelationInitialized(addedRelationElements, null, (Friend[] created) => CallbackTools.Call(callback));
								}, // end <initialize callback>
								errorCallback // initialize error callback
							); // end <this.InitializeFriendRelation>
						} // end <if>
						else {
							CallbackTools.NotifyError (error, errorCallback);
						} // end <else>
					}
				); // end <this.FindExistingFriendRelation>
			} // end <else>
		}

		#region private utility
		/// <remarks>Assumes that the current profile is first and necessary member in the list of enumerable
		/// identifiers thus preserving another send operation previously necessary at least when using the
		/// Playlive Runtime service for Service version 1.5 and Storage service version 1.22.</remarks>
		private void InitializeFriendRelation(IEnumerable<string> friendIds, Action<Friend[]> callback, Action<Exception> errorCallback)
		{
			AbstractProfile myProfile = this.ProfilesService.CurrentProfile;
			if (!ValidatorTools.ArgumentIsNotNull(myProfile, "current profile", errorCallback)) { return; }
			if (!ValidatorTools.StringIsValidUUID(myProfile.ID, "profile id", errorCallback)) { return; }
			if (!ValidatorTools.ArgumentIsNotNull(friendIds, "friend identifiers", errorCallback)) { return; }

			// The owner's element with ord 0 is the marker FindExistingFriendRelation searches for
			// (element_id equal to the profile id, ord 0). Without it, or with a different ord,
			// the list could not be found later and a further list would be created.
			List<Friend> toBeCreatedFriends = new List<Friend> () { 
				// Friend list needs to know about the current profile friend as a first relation element
				new Friend(){ element_id = myProfile.id, ord = 0 } 
			};
			foreach (string id in friendIds) {
				// Ids failing UUID validation are skipped without any error.
				if (!ValidatorTools.StringIsValidUUID (id, "friend id")) { continue; } // skip
				// The linear search makes this quadratic in the number of ids. Because the owner's
				// element is already in the list, the owner's own id is skipped too.
				Friend possibleDuplicate = toBeCreatedFriends.Find (x => x.element_id == id);
				if (possibleDuplicate != null) { continue; } // skip
				// Only the owner's element gets an explicit ord.
				possibleDuplicate = new Friend () { element_id = id };
				toBeCreatedFriends.Add (possibleDuplicate);
			}
			
			// No element carries a relation_id, so the service creates a new relation. This goes
			// through the relations manager's service, as the RelationsService property forwards
			// to it.
			RelationsService.CreateMultiple<Friend>(toBeCreatedFriends, callback, errorCallback);
		}

		private void FriendRelationInitialized(Friend[] friends, Action<Friend> addCallback, Action<Friend[]> addMultipleCallback)
		{
			// Precondition: friends is non-empty and holds the owner's element first. addCallback
			// additionally needs a second element, which Add checks before passing it.
			this.CurrentRelationID = friends [0].relation_id;
			if (addCallback != null) {
				addCallback (friends [1]);
			} else if (addMultipleCallback != null) {
				// The owner's element is left out, so callers see only the friends. Ids skipped
				// during initialization are not reported.
				addMultipleCallback (friends.Skip (1).ToArray ());
			}
		}

		private void FindExistingFriendRelation(Action<string> callback, Action<Exception> errorCallback)
		{
			AbstractProfile myProfile = this.ProfilesService.CurrentProfile;
			if (!ValidatorTools.ArgumentIsNotNull(myProfile, "current profile", errorCallback)) { return; }
			if (!ValidatorTools.StringIsValidUUID(myProfile.ID, "profile id", errorCallback)) { return; }

			Criteria findFriendProfilePositionCriteria = new Criteria ();
			findFriendProfilePositionCriteria.Filters.AddSimpleValueFilter ("element_id", myProfile.id);
			findFriendProfilePositionCriteria.Filters.AddSimpleValueFilter ("ord", 0);
			// Only the first match is read; its relation_id identifies the friend list.
			findFriendProfilePositionCriteria.Limit = 1;
			this.RelationsService.Get (findFriendProfilePositionCriteria,
				(string json) => {
					// On success, get the possible answer array
					Friend[] possibleAnswer = EntityFactory<Friend>.CreateArray (json);
					// If the array is empty, then the friend list does not exist,
					// otherwise there is.
					if (possibleAnswer.Length == 0) {
						// An empty result is reported as UndefinedObjectException, which Add,
						// AddMultiple and Synchronize test with "is" to decide to create a list.
						UndefinedObjectException exc = new UndefinedObjectException ("Friend relation does not exist");
						CallbackTools.NotifyError (exc, errorCallback);
					}
					else {
						string relationId = possibleAnswer [0].relation_id;
						CallbackTools.NotifySuccess (relationId, callback);
					}
					
				}, // end <callback>
				errorCallback, true
			);
		}
		#endregion
	}
}
