// Stand-in for the RentaBex plugins (account management, cross-promotion and their common part): the parts that
// src/RentaBex does not hold. No account service is reached: the REST API only carries the events the game listens to;
// the cross-promotion has no games to show.
using System;
using RentaBex.Common.Plugin.Domain;
using RentaBex.Common.Plugin.Events;
using RentaBex.Common.Plugin.Services;
using UnityEngine;

namespace RentaBex.Common.Plugin.Domain
{
    [Serializable]
    public class ApiResponseUser
    {
        public int user_id;
        public string login_name;
    }
}

namespace RentaBex.Common.Plugin.Events
{
    public delegate void UserEventHandler(ApiResponseUser user);
    public delegate void ErrorEventHandler(string error);
    public delegate void NotifyEventHandler();
}

namespace RentaBex.Common.Plugin.Services
{
    // offline there is no server: no event is raised
    public class AccountRestAPI
    {
        public event UserEventHandler AccountCreatedEvent;
        public event ErrorEventHandler ErrorEvent;
        public event ErrorEventHandler AuthenticationErrorEvent;
        public event ErrorEventHandler AccountCreationErrorEvent;
        public event ErrorEventHandler LostPasswordErrorEvent;
        public event NotifyEventHandler EmailNotFoundEvent;
        public event NotifyEventHandler LoginNotFoundEvent;
    }
}

namespace RentaBex.Common.Plugin.Manager.Event
{
    // on the main thread in the plugin (see InstantEventManager)
    public interface IEventManager
    {
        void QueueEvent(Action action);
        void QueueEvent<T>(Action<T> action, T parameter);
        void QueueEvent<T1, T2>(Action<T1, T2> action, T1 parameter1, T2 parameter2);
    }
}

namespace RentaBex.Common.Plugin.Manager.Random
{
    public interface IRandomManager
    {
        int GetSeed();
        void SetSeed(int seed);
        float GetValue();
        int GetValue(int min, int max);
    }
}

namespace RentaBex.Common.Plugin.UI
{
    public class Popup : MonoBehaviour
    {
        public virtual void Show() { gameObject.SetActive(true); }
    }
}

namespace RentaBex.AccountManagement.Plugin.Manager
{
    public class AccountManager
    {
        static AccountManager instance;

        AccountManager() { }

        public static AccountManager Instance { get { return instance ?? (instance = new AccountManager()); } }

        public AccountRestAPI RestAPI { get; } = new AccountRestAPI();
    }
}

namespace RentaBex.CrossPromo.Plugin.View
{
    public class CrossPromoView : MonoBehaviour
    {
        public void ShowMoreGamesPopup() { Debug.Log("[CrossPromo] More games not available"); }
    }
}
