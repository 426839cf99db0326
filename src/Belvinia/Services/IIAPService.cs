/*
 * In-app purchase operations. Start returns an IAPTransaction for a package, with or without an
 * explicit profile ID. Validate takes store receipt data, and Buy takes a transaction ID, receipt
 * data and a real-money price. Validate and Buy each come in three forms: a single receipt, a
 * message plus a signature, and an Amazon receipt ID plus a user ID. In Validate the optional
 * transactionID comes before the error callback.
 */
using Belvinia.Entities;
using System;

namespace Belvinia.Services
{
    public interface IIAPService : IService, ICommunicationModule
    {
        IProfilesService ProfilesService { get; set; }

        // "google", "apple" or "amazon" (see IAPProviders).
        string StoreName { get; set; }

        void Start(string packageID, Action<IAPTransaction> callback, Action<Exception> errorCallback = null);

        void Start(string profileID, string packageID, Action<IAPTransaction> callback, Action<Exception> errorCallback = null);

        void Validate(string receipt, Action callback, string transactionID = null, Action<Exception> errorCallback = null);

        void Validate(string message, string signature, Action callback, string transactionID = null, Action<Exception> errorCallback = null);

        void ValidateAmazon(string receiptID, string userID, Action callback, string transactionID = null, Action<Exception> errorCallback = null);

        void Buy(string transactionID, string receipt, string priceReal, Action<IAPTransaction> callback, Action<Exception> errorCallback = null);

        void Buy(string transactionID, string message, string signature, string priceReal, Action<IAPTransaction> callback, Action<Exception> errorCallback = null);

        void BuyAmazon(string transactionID, string receiptID, string userID, string priceReal, Action<IAPTransaction> callback, Action<Exception> errorCallback = null);
    }
}
