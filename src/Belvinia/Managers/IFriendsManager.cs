/*
 * Friend list operations: fetch, add one or several by profile ID, remove one, or synchronize
 * against a set of IDs. These have the same shape as IRelationsManager<Friend>, which the
 * interface also exposes along with the profiles and relations services it holds. Results arrive
 * through callbacks, and each error callback is optional.
 */
using System;
using System.Collections.Generic;
using Belvinia.Entities;
using Belvinia.Services;

namespace Belvinia.Managers
{
    public interface IFriendsManager
    {
        IRelationsManager<Friend> RelationsManager { get; set; }

        IProfilesService ProfilesService { get; set; }

        IRelationsService RelationsService { get; set; }

        string CurrentRelationID { get; set; }

        void Get(Action<Friend[]> callback, Action<Exception> errorCallback = null);

        void Add(string friendProfileID, Action<Friend> callback, Action<Exception> errorCallback = null);

        void AddMultiple(IEnumerable<string> friendProfileIDs, Action<Friend[]> callback, Action<Exception> errorCallback = null);

        void Remove(string friendProfileID, Action callback = null, Action<Exception> errorCallback = null);

        void Synchronize(IEnumerable<string> friendProfileIDs, Action callback = null, Action<Exception> errorCallback = null);
    }
}
