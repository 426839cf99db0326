/*
 * Account operations on top of the communication module: lookups by criteria or ID, creation,
 * update and deletion, with CurrentAccount held on the service. The single lookups and both
 * creates take a setAsMyAccount flag, off by default for lookups and on for creates. Delete takes
 * no account argument, and Update puts its error callback before its success callback.
 */
using Belvinia.Entities;
using System;

namespace Belvinia.Services
{
    public interface IAccountsService : IService, ICommunicationModule
    {
        Account CurrentAccount { get; set; }

        void Get(Criteria criteria, Action<Account[]> callback, Action<Exception> errorCallback = null);

        void GetSingle(Criteria criteria, Action<Account> callback = null, Action<Exception> errorCallback = null, bool setAsMyAccount = false);

        void GetSingleByID(string id, Action<Account> callback = null, Action<Exception> errorCallback = null, bool setAsMyAccount = false);

        void Create(Action<Account> callback, Action<Exception> errorCallback = null, string domain = null, bool setAsMyAccount = true);

        void Create(Account account, Action<Account> callback = null, Action<Exception> errorCallback = null, bool setAsMyAccount = true);

        void Delete(Action callback = null, Action<Exception> errorCallback = null);

        void Update(Account updateCriteria, Action<Exception> errorCallback = null, Action callback = null);
    }
}
