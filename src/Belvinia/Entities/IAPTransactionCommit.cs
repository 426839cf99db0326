using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Entity model used in IAP_Transaction_Commit request
    /// </summary>
    [Serializable]
    public class IAPTransactionCommit : DictionaryBasedEntity
    {
        public IAPTransactionCommit()
        {
        }

        /// <summary>
        /// Transaction id taken from payment platform
        /// </summary>
        public string transaction_id
        {
            get
            {
                return getValueOrDefault<string>("transaction_id");
            }
            set
            {
                setValue("transaction_id", value);
            }
        }

        /// <summary>
        /// price of the product taken from the service (USD)
        /// </summary>
        public string price_real
        {
            get
            {
                // The amount is typed as a string; no numeric parsing or validation happens in
                // this class.
                return getValueOrDefault<string>("price_real");
            }
            set
            {
                setValue("price_real", value);
            }
        }

        /// <summary>
        /// Builds a fresh dictionary with only the two shared keys. Each platform subclass calls
        /// this first and then appends its own keys, so raw entries outside those lists are not
        /// emitted.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = new Dictionary<string, object>();

            AddValueToDictionary("transaction_id", transaction_id, skipNulls, ref dict);
            AddValueToDictionary("price_real", price_real, skipNulls, ref dict);

            return dict;
        }
    }

    /// <summary>
    /// Entity model used in IAP_Transaction_Commit_Amazon request
    /// </summary>
    [Serializable]
    public class IAPTransactionCommitAmazon : IAPTransactionCommit
    {
        public IAPTransactionCommitAmazon() : base() { }

        /// <summary>
        /// ReceiptId taken from payment platform
        /// </summary>
        public string receipt_id
        {
            get
            {
                return getValueOrDefault<string>("receipt_id");
            }
            set
            {
                setValue("receipt_id", value);
            }
        }

        /// <summary>
        /// UserId taken from payment platform. It's amazon unique user id (not our user id)
        /// </summary>
        public string user_id
        {
            get
            {
                return getValueOrDefault<string>("user_id");
            }
            set
            {
                setValue("user_id", value);
            }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            // Base keys come first; the Amazon-specific receipt_id and user_id are added after
            // them.
            var dict = base.ToDictionary(skipNulls);

            AddValueToDictionary("receipt_id", receipt_id, skipNulls, ref dict);
            AddValueToDictionary("user_id", user_id, skipNulls, ref dict);

            return dict;
        }
    }

    /// <summary>
    /// Entity model used in IAP_Transaction_Commit_Apple request
    /// </summary>
    [Serializable]
    public class IAPTransactionCommitApple : IAPTransactionCommit
    {
        public IAPTransactionCommitApple() : base() { }

        /// <summary>
        /// Receipt taken from payment platform
        /// </summary>
        public string receipt
        {
            get
            {
                return getValueOrDefault<string>("receipt");
            }
            set
            {
                setValue("receipt", value);
            }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            // Adds the Apple receipt to the shared transaction_id and price_real.
            var dict = base.ToDictionary(skipNulls);

            AddValueToDictionary("receipt", receipt, skipNulls, ref dict);

            return dict;
        }
    }

    /// <summary>
    /// Entity model used in IAP_Transaction_Commit_Google request
    /// </summary>
    [Serializable]
    public class IAPTransactionCommitGoogle : IAPTransactionCommit
    {
        public IAPTransactionCommitGoogle() : base() { }

        /// <summary>
        /// Message taken from payment platform
        /// </summary>
        public string message
        {
            get
            {
                return getValueOrDefault<string>("message");
            }
            set
            {
                setValue("message", value);
            }
        }

        /// <summary>
        /// Signature taken from payment platform
        /// </summary>
        public string signature
        {
            get
            {
                return getValueOrDefault<string>("signature");
            }
            set
            {
                setValue("signature", value);
            }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            // Adds the Google message and signature to the shared keys; both are passed through
            // unchanged.
            var dict = base.ToDictionary(skipNulls);

            AddValueToDictionary("message", message, skipNulls, ref dict);
            AddValueToDictionary("signature", signature, skipNulls, ref dict);

            return dict;
        }
    }

    /// <summary>
    /// Entity model used in IAP_Transaction_Start request
    /// </summary>
    [Serializable]
    public class IAPTransactionStart : DictionaryBasedEntity
    {
        public IAPTransactionStart()
        {
        }

        /// <summary>
        /// Profile ID of the user
        /// </summary>
        public string profile_id
        {
            get
            {
                return getValueOrDefault<string>("profile_id");
            }
            set
            {
                setValue("profile_id", value);
            }
        }

        /// <summary>
        /// Identificator of IAP package taken from payment platform
        /// </summary>
        public string package_id
        {
            get
            {
                return getValueOrDefault<string>("package_id");
            }
            set
            {
                setValue("package_id", value);
            }
        }

        /// <summary>
        /// Only profile_id and package_id can appear. This class does not derive from
        /// IAPTransactionCommit, so no transaction keys appear here.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = new Dictionary<string, object>();

            AddValueToDictionary("profile_id", profile_id, skipNulls, ref dict);
            AddValueToDictionary("package_id", package_id, skipNulls, ref dict);

            return dict;
        }
    }
}
