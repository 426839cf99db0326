/*
 * Keeps the player's team: a member list restored from the team property of a key-value storage,
 * and a list of the members a mission requires. Initialize reads the stored character ids and
 * keeps the distinct ones found in the characters catalog and held in the inventory.
 * DefineMissionTeam rebuilds the team for a mission, and ReplaceMember swaps characters within it.
 * Neither of those saves, and both raise PropertyChanged at once; UpdateMembers writes the member
 * ids back to storage and raises the event after the save succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Teams
{
    // A change makes a new list of members, so the views installed with the former one see it
    public class BackendTeam : IBackendTeam
    {
        #region Fields

        private const string PROPERTY_KEY_FOR_TEAM = "team";

        private readonly IBackendKeyValueStorageGeneric storage;

        private readonly IBackendCharactersCatalog characters;

        /// <summary>
        /// Replaced with a new list on each change rather than edited in place.
        /// </summary>
        private List<ICharacter> members = new List<ICharacter>();

        /// <summary>
        /// Cleared and refilled in place, so the same instance is always returned.
        /// </summary>
        private readonly List<ICharacter> requredMembers = new List<ICharacter>();

        #endregion

        #region Constructors

        public BackendTeam(IBackendKeyValueStorageGeneric storage, IBackendCharactersCatalog characters)
        {
            this.storage = storage;
            this.characters = characters;
        }

        #endregion

        #region IBackendTeam

        public IList<ICharacter> Members
        {
            get { return members; }
        }

        public IList<ICharacter> RequredMembers
        {
            get { return requredMembers; }
        }

        public void DefineMissionTeam(IBackendMission mission)
        {
            // At least one member. A missing mission or static info gives 1, and a CharactersCount
            // of 0 is raised to 1.
            int count = Mathf.Max(mission != null && mission.StaticInfo != null ? mission.StaticInfo.CharactersCount : 1, 1);

            requredMembers.Clear();
            ICharacter requiredCharacter = mission != null && mission.StaticInfo != null ? mission.StaticInfo.RequiredCharacter : null;
            // The required character counts only when it is held.
            if (requiredCharacter != null && IsHeld(requiredCharacter))
            {
                requredMembers.Add(requiredCharacter);
            }

            // Priority order is the required character, then current members still held, then
            // other held and playable catalog characters in catalog order, and the list is cut to
            // count. Example: count 3, required R, members [A, R, B], catalog extras C and D give
            // [R, A, B]. Current members are not checked for being playable.
            var team = new List<ICharacter>(requredMembers);
            team.AddRange(members.Where(member => IsHeld(member) && !team.Contains(member)));
            if (characters != null)
            {
                team.AddRange(characters.Values.Where(character => IsHeld(character) && IsPlayable(character) && !team.Contains(character)));
            }

            members = team.Take(count).ToList();
            NotifyPropertyChanged();
        }

        public void ReplaceMember(ICharacter fromCharacter, ICharacter toCharacter)
        {
            // Nothing happens when the source is not in the team, the target is null, or both are
            // the same.
            int fromIndex = members.IndexOf(fromCharacter);
            if (fromIndex < 0 || toCharacter == null || ReferenceEquals(fromCharacter, toCharacter))
            {
                return;
            }

            // Copied before editing, so lists handed out earlier keep their old contents.
            members = new List<ICharacter>(members);
            int toIndex = members.IndexOf(toCharacter);
            // A target already in the team swaps places with the source; otherwise it replaces the
            // source. Example: [A, B, C] with A→C gives [C, B, A], and with A→D gives [D, B, C].
            if (toIndex >= 0)
            {
                members[toIndex] = fromCharacter;
            }
            members[fromIndex] = toCharacter;
            NotifyPropertyChanged();
        }

        public IPromise UpdateMembers()
        {
            if (storage == null)
            {
                return Promise.Rejected(new InvalidOperationException("Team storage is not defined"));
            }

            var properties = new Dictionary<string, object>
            {
                { PROPERTY_KEY_FOR_TEAM, members.Select(member => (object)member.Id).ToList() }
            };
            return storage.UpdateProperties(properties).Then(() => NotifyPropertyChanged());
        }

        #endregion

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            IsInitialized = false;
            // Reset before the checks, so a failed Initialize leaves an empty team.
            members = new List<ICharacter>();
            requredMembers.Clear();

            if (storage == null || characters == null)
            {
                return Promise.Rejected(new InvalidOperationException("Team storage or characters are not defined"));
            }

            // Anything other than a list after normalizing counts as no stored team.
            var ids = Inventories.BackendInventoryNoPlaylive.Normalize(BackendHelpers.GetObjectSafely(storage.Properties, PROPERTY_KEY_FOR_TEAM)) as IList<object> ?? new List<object>();
            // Ids are converted to strings and deduplicated, keeping first positions. Unknown or
            // unheld characters are dropped.
            foreach (string id in ids.Select(System.Convert.ToString).Distinct())
            {
                ICharacter character;
                if (((IDictionary<string, ICharacter>)characters).TryGetValue(id, out character) && IsHeld(character))
                {
                    members.Add(character);
                }
            }

            IsInitialized = true;
            return Promise.Resolved();
        }

        #endregion

        private static bool IsHeld(ICharacter character)
        {
            var backendCharacter = character as IBackendCharacter;
            // Null is never held, and characters that are not IBackendCharacter count as held.
            return character != null && (backendCharacter == null || backendCharacter.IsInInventory);
        }

        private static bool IsPlayable(ICharacter character)
        {
            // A character without static info counts as playable.
            return character.StaticInfo == null || character.StaticInfo.IsPlayable;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
