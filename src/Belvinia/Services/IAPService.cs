/*
 * Sends in-app purchase operations for the current session to endpoints under 'iap/' followed by
 * StoreName, which reads as Google when unset. Each request-sending method follows one path: check
 * the session, check each argument in turn and return at the first failure, build a store-specific
 * payload (Apple receipt, Google message and signature, Amazon receipt and user ids) and pass it
 * to the inherited Create with 'start', 'validate' or 'buy'. Start and the Buy methods parse the
 * reply into an IAPTransaction, while the Validate methods ignore the reply body. StoreName is not
 * checked against the payload kind, so the caller sets it to match. IAPProviders holds the store
 * names meant for StoreName.
 */
using System;
using Belvinia.Request;
using Belvinia.Entities;
using BestHTTP;

namespace Belvinia.Services
{
    /// <summary>
    /// Common naming conventions
    /// </summary>
    public static class IAPProviders
    {
        /// <summary>
        /// The amazon provider.
        /// </summary>
        public static string Amazon = "amazon";

        /// <summary>
        /// The apple provider.
        /// </summary>
        public static string Apple = "apple";

        /// <summary>
        /// The google provider.
        /// </summary>
        public static string Google = "google";

        /// <summary>
        /// The not supported provider.
        /// </summary>
        public static string NotSupported = "NotSupported";
    }

    /// <summary>
    /// Service responsible to implement IIAPService
    /// </summary>
    public class IAPService : PlayliveService, IIAPService
    {
        #region Singleton

        /// <summary>
        /// The instance.
        /// </summary>
        private static IIAPService _instance;

        /// <summary>
        /// The store provider.
        /// </summary>
        private string _storeName;

        /// <summary>
        /// Initializes a new instance of the <see cref="IAPService"/> class.
        /// </summary>
        public IAPService()
            : base()
        {
            // Both dependencies come from the shared singletons at construction; the public
            // setters allow replacing them afterwards.
            SessionsService = Belvinia.Services.SessionsService.Instance;
            ProfilesService = Belvinia.Services.ProfilesService.Instance;
        }

        /// <summary>
        /// Gets the shared singleton instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IIAPService Instance
        {
            get
            {
                if (null == _instance)
                {
                    // Created on first access; after ResetInstance the next access builds a new
                    // instance that picks up the SessionsService and ProfilesService singletons
                    // current at that time.
                    _instance = new IAPService();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Resets the shared singleton instance.
        /// </summary>
        public static void ResetInstance()
        {
            // Drops the cached instance together with its StoreName, so the next instance reads as
            // Google again.
            _instance = null;
        }

        #endregion

        /// <summary>
        /// Gets or sets the profiles service.
        /// </summary>
        /// <value>The profiles service.</value>
        public IProfilesService ProfilesService { get; set; }

        #region Protected

        /// <summary>
        /// Gets the base service URI.
        /// </summary>
        /// <value>The base service URI.</value>
        protected override string BaseServiceUri
        {
            get
            {
                // Read on each request, so changing StoreName redirects later calls: StoreName
                // 'apple' gives 'iap/apple'.
                return string.Format("iap/{0}", StoreName);
            }
        }

        /// <summary>
        /// Gets the default domain URL parameter.
        /// </summary>
        /// <value>The default domain URL parameter.</value>
        protected override string DefaultDomainUrlParameter
        {
            get
            {
                // Overrides the base class default with the disabled marker defined in
                // CommunicationModule.
                return CommunicationModule.DISABLED_URL_PARAMETER;
            }
        }

        /// <summary>
        /// Gets the default entity URL parameter.
        /// </summary>
        /// <value>The default entity URL parameter.</value>
        protected override string DefaultEntityUrlParameter
        {
            get
            {
                // Same disabled marker as the domain parameter above.
                return CommunicationModule.DISABLED_URL_PARAMETER;
            }
        }

        #endregion

        #region IIAPService implementation

        /// <summary>
        /// The store provider
        /// </summary>
        public string StoreName
        {
            get
            {
                // A null store name, whether never set or assigned, reads back as Google, so Apple
                // or Amazon calls need StoreName set first.
                if (_storeName == null)
                {
                    _storeName = IAPProviders.Google;                   
                }
                return _storeName;
            }
            set
            {
                _storeName = value;
            }
        }

        /// <summary>
        /// Start the specified packageID, callback and errorCallback.
        /// </summary>
        /// <param name="packageID">Package identifier.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void Start(string packageID, Action<IAPTransaction> callback, Action<Exception> errorCallback = null)
        {
            // The helper is handed errorCallback for reporting; a null profile ends the call here
            // with no request sent.
            AbstractProfile profile = ProfilesService.GetCurrentProfileOrNullAndNotifyError<AbstractProfile>(errorCallback);
            if (profile == null)
            {
                return;
            }

            // Delegates with the current profile's id, so both Start overloads share the checks
            // below.
            this.Start(profile.id, packageID, callback, errorCallback);
        }

        /// <summary>
        /// Start the specified profileID, packageID, callback and errorCallback.
        /// </summary>
        /// <param name="profileID">Profile ID.</param>
        /// <param name="packageID">Package ID.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void Start(string profileID, string packageID, Action<IAPTransaction> callback, Action<Exception> errorCallback = null)
        {
            // Checks run in order and the first failure returns before any request: session first,
            // then profileID, packageID and callback.
            if (!this.checkSession(errorCallback, true))
            {
                return;
            }

            // Each ValidatorTools call receives errorCallback; a false result means the argument
            // failed and the method stops.
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(profileID, "profileID", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(packageID, "packageID", errorCallback, true))
            {
                return;
            }

            // callback is required because the success lambda calls it without a null check.
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback, true))
            {
                return;
            }   

            // Only profile and package ids are sent for a start.
            var t = new IAPTransactionStart { profile_id = profileID, package_id = packageID };

            this.Create(t, (text) =>
                    {
                        // EntityFactory turns the reply text into the IAPTransaction handed to
                        // callback.
                        callback(EntityFactory<IAPTransaction>.Create(text));
                    }, errorCallback, true, "start");
        }

        /// <summary>
        /// Validate the transaction receipt.
        /// </summary>
        /// <param name="transactionID">Transaction ID.</param>
        /// <param name="receipt">Receipt.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void Validate(string receipt, Action callback, string transactionID = null, Action<Exception> errorCallback = null)
        {
            // Receipt-based validation: only receipt and callback are checked, and transactionID
            // may stay null and goes into the payload as is.
            if (!this.checkSession(errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(receipt, "receipt", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback, true))
            {
                return;
            }

            var transactionCommitApple = new IAPTransactionCommitApple { receipt = receipt, transaction_id = transactionID };

            this.Create(transactionCommitApple, (text) =>
                    {
                        // The reply body is ignored; success is signalled by calling callback
                        // alone.
                        callback();
                    }, errorCallback, true, "validate");
        }

        /// <summary>
        /// Validate the transaction.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="transactionID">Transaction ID.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void Validate(string message, string signature, Action callback, string transactionID = null, Action<Exception> errorCallback = null)
        {
            // Google-style validation needs non-empty message and signature; transactionID is
            // optional.
            if (!this.checkSession(errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(message, "message", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(signature, "signature", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback, true))
            {
                return;
            }

            var transactionCommitGoogle = new IAPTransactionCommitGoogle { message = message, signature = signature, transaction_id = transactionID };

            // Same 'validate' call as the receipt overload, differing only in payload type.
            this.Create(transactionCommitGoogle, (text) =>
                    {
                        callback();
                    }, errorCallback, true, "validate");
        }

        /// <summary>
        /// Validates the amazon transaction.
        /// </summary>
        /// <param name="receiptID">Receipt I.</param>
        /// <param name="userID">User I.</param>
        /// <param name="transactionID">Transaction ID.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void ValidateAmazon(string receiptID, string userID, Action callback, string transactionID = null, Action<Exception> errorCallback = null)
        {
            // Amazon validation checks receiptID and userID; transactionID is optional.
            if (!this.checkSession(errorCallback, true))
            {
                return;
            }
            
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(receiptID, "receiptID", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(userID, "userID", errorCallback, true))
            {
                return;
            }
            
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback, true))
            {
                return;
            }
            
            var transactionCommitAmazon = new IAPTransactionCommitAmazon { receipt_id = receiptID, user_id = userID, transaction_id = transactionID };

            this.Create(transactionCommitAmazon, (text) =>
                    {
                        callback();
                    }, errorCallback, true, "validate");
        }

        /// <summary>
        /// Receipt-based purchase: unlike Validate, transactionID and priceReal are required here,
        /// and the reply is parsed into an IAPTransaction.
        /// </summary>
        public void Buy(string transactionID, string receipt, string priceReal, Action<IAPTransaction> callback, Action<Exception> errorCallback = null)
		{
            if (!this.checkSession(errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(transactionID, "transactionID", errorCallback, true))
            {
                return;
            }
            
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(receipt, "receipt", errorCallback, true))
			{
				return;
			}

            // priceReal is passed as a string and only checked for being non-empty, not for number
            // format.
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(priceReal, "priceReal", errorCallback, true))
            {
                return;
            }


            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback, true))
            {
                return;
            }

            // Reuses the Apple commit payload, adding price_real.
            var t = new IAPTransactionCommitApple { receipt = receipt, transaction_id = transactionID, price_real = priceReal };

            this.Create(t, (text) =>
			{
				callback(EntityFactory<IAPTransaction>.Create(text));
			}, errorCallback, true, "buy");
		}

        /// <summary>
        /// Buy the specified transactionID, message, signature, errorCallback and callback.
        /// </summary>
        /// <param name="transactionID">Transaction ID.</param>
        /// <param name="message">Message.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="priceReal">Price real.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void Buy(string transactionID, string message, string signature, string priceReal, Action<IAPTransaction> callback, Action<Exception> errorCallback = null)
        {
            // Google purchase: transactionID, message, signature and priceReal must all be
            // non-empty before callback is checked.
            if (!this.checkSession(errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(transactionID, "transactionID", errorCallback, true))
            {
                return;
            }
            
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(message, "message", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(signature, "signature", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(priceReal, "priceReal", errorCallback, true))
            {
                return;
            }


            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback, true))
            {
                return;
            }
            
            // Reuses the Google commit payload, adding price_real.
            var t = new IAPTransactionCommitGoogle { message = message, signature = signature, transaction_id = transactionID, price_real = priceReal };
            
            this.Create(t, (text) =>
                    {
                        callback(EntityFactory<IAPTransaction>.Create(text));
                    }, errorCallback, true, "buy");
        }

        /// <summary>
        /// Buy the specified transactionID, receiptID, userID and errorCallback.
        /// </summary>
        /// <param name="transactionID">Transaction ID.</param>
        /// <param name="receiptID">Receipt I.</param>
        /// <param name="userID">User I.</param>
        /// <param name="priceReal">Price real.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void BuyAmazon(string transactionID, string receiptID, string userID, string priceReal, Action<IAPTransaction> callback, Action<Exception> errorCallback = null)
        {
            // Amazon purchase: transactionID, receiptID, userID and priceReal must all be
            // non-empty.
            if (!this.checkSession(errorCallback, true))
            {
                return;
            }
            
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(transactionID, "transactionID", errorCallback, true))
            {
                return;
            }
            
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(receiptID, "receiptID", errorCallback, true))
            {
                return;
            }
            
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(userID, "userID", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(priceReal, "priceReal", errorCallback, true))
            {
                return;
            }

            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback, true))
            {
                return;
            }
            
            // Reuses the Amazon commit payload, adding price_real; the reply becomes an
            // IAPTransaction through EntityFactory.
            var t = new IAPTransactionCommitAmazon { receipt_id = receiptID, user_id = userID, transaction_id = transactionID, price_real = priceReal };
            
            this.Create(t, (text) =>
                    {
                        callback(EntityFactory<IAPTransaction>.Create(text));
                    }, errorCallback, true, "buy");
        }
        #endregion
    }
}
