using System;
using Belvinia.Entities;
using Belvinia.Services;
using ItemsCollection = Belvinia.Entities.Inventory.ItemsCollection;

namespace Belvinia.Managers
{
    /// <summary>
    /// One account with one profile: create or log in, then keep the profile and its inventory at hand
    /// (see <see cref="SingleProfileGameManager{TProfile}"/>).
    /// </summary>
    public interface ISingleProfileGameManager<TProfile> where TProfile : AbstractProfile, new()
    {
        TProfile MyProfile { get; }

        Account MyAccount { get; }

        ItemsCollection MyInventory { get; }

        bool IsAuthenticated { get; set; }

        IAccountsService AccountsService { get; set; }

        ISessionsService SessionsService { get; set; }

        IProfilesService ProfilesService { get; set; }

        IInventoryService InventoryService { get; set; }

        /// <summary>Label of the profile template resource new profiles are made from.</summary>
        string ProfileTemplateResourceLabel { get; set; }

        string ProfileName { get; set; }

        event OnBeforeNewProfileCreatedEventHandler OnBeforeNewProfileCreated;

        void CreateNew(string emailAddress, string password, string fullName, Action callback, Action<Exception> errorCallback = null);

        void LogIn(string emailAddress, string password, Action callback, Action<Exception> errorCallback = null);

        void RefreshInventory(Action callback, Action<Exception> errorCallback = null);

        void RefreshProfile(Action callback, Action<Exception> errorCallback = null);

        void SaveProfile(TProfile changes, Action callback, Action<Exception> errorCallback = null);

        bool IsMyProfile(string profileID);
    }
}
