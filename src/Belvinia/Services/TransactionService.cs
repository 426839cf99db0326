/*
 * Lists the current profile's transactions and places buy requests for items and packages.
 * Purchases do not go to this service's endpoint. Every BuyItem or BuyPackage overload ends in the
 * profileId-and-name variant, which validates its input and builds a private BuyRequest. That
 * request holds price, quantity, an optional promotion label and the item or package_label, and is
 * handed to RelationsService.Create. Overloads without profileId take it from
 * ProfilesService.CurrentProfile, and the generic overloads take the name from the Item or
 * ItemPackage label.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using Belvinia.Entities;
using Belvinia.Request;

namespace Belvinia.Services
{
    /// <summary>
    /// A concrete set of operations performed on <see cref="Transaction" />.
    /// </summary>
    public class TransactionService : PlayliveService, ITransactionsService
    {
        private static ITransactionsService instance;

        /// <summary>
        /// Receives every buy request, so purchases go through the relations service rather than
        /// this service's own path.
        /// </summary>
        private IRelationsService relationsService;
        private IProfilesService profilesService;
        #region constructors

        public TransactionService()
            : base()
        {
            this.relationsService = Services.RelationsService.Instance;
            this.profilesService = Services.ProfilesService.Instance;
            this.SessionsService = Services.SessionsService.Instance;
        }

        #endregion

        #region methods

        public static ITransactionsService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TransactionService();
                }

                return instance;
            }
        }

        #endregion

        #region implementation of ITransactionsService

        /// <summary>
        /// Templated path containing {application_id} and {id}. GetMyTransactions supplies filters
        /// with those same names.
        /// </summary>
        protected override string BaseServiceUri
        {
            get
            {
                return "profiles/{application_id}/{id}/transactions";
            }
        }

        /// <summary>
        /// Adds application_id from Settings, not from the session, and the current profile id to
        /// the caller's criteria, creating a new Criteria when none is passed. A passed Criteria
        /// object is modified in place. The id check is a null check, so an empty id passes it.
        /// </summary>
        public void GetMyTransactions(Action<Transaction[]> callback, Action<System.Exception> errorCallback = null, Criteria additionalCriteria = null)
        {
            if (this.profilesService.CurrentProfile == null)
            {
                CallbackTools.NotifyError(
                    new InvalidSDKUsageException("CurrentProfile not set!"),
                    errorCallback);
                return;
            }
            if (!ValidatorTools.ArgumentIsNotNull(this.profilesService.CurrentProfile.id, "profile id", errorCallback))
            {
                return;
            }
            if (additionalCriteria == null)
            {
                additionalCriteria = new Criteria();
            }

            additionalCriteria.Filters.AddSimpleValueFilter("application_id", Settings.ApplicationID);
            additionalCriteria.Filters.AddSimpleValueFilter("id", this.profilesService.CurrentProfile.id);

            this.Get(additionalCriteria, (text) =>
            {
                callback(EntityFactory<Transaction>.CreateArray(text));
            },
            errorCallback
            );
        }

        /// <summary>
        /// Resolves the current profile id and the promotion label, then delegates. The profileId
        /// overload checks the id again as a 32-character hex UUID.
        /// </summary>
        public void BuyItem(
            string name,
            Price price,
            Action<BuyTransaction> callback,
            Action<System.Exception> errorCallback = null,
            int quantity = 1,
            Belvinia.Entities.PromotionPackage promotion = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(this.profilesService.CurrentProfile, "profile", errorCallback))
            {
                return;
            }
            if (!ValidatorTools.ArgumentIsNotNull(this.profilesService.CurrentProfile.id, "profile id", errorCallback))
            {
                return;
            }

            string promotionLabel = null;
            if (promotion != null)
            {
                promotionLabel = promotion.label;
            }

            this.BuyItem(this.profilesService.CurrentProfile.id, name, price, callback, errorCallback, quantity, promotionLabel);
        }

        /// <summary>
        /// Validates in order: the profile id as a UUID, the name, the price, then quantity above
        /// zero, so quantity 0 or -1 fails with InvalidSDKUsageException. The request stores the
        /// name under "item", and callback goes through convertToStringCallback before reaching
        /// RelationsService.Create.
        /// </summary>
        public void BuyItem(
            string profileId,
            string name,
            Price price,
            Action<BuyTransaction> callback,
            Action<System.Exception> errorCallback = null,
            int quantity = 1,
            string promotionLabel = null)
        {
            if (!ValidatorTools.StringIsValidUUID(profileId, "profile id", errorCallback))
            {
                return;
            }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(name, "item label", errorCallback))
            {
                return;
            }
            if (!ValidatorTools.ArgumentIsNotNull(price, "price", errorCallback))
            {
                return;
            }
            if (quantity <= 0)
            {
                CallbackTools.NotifyError(new InvalidSDKUsageException("Quantity  must be positive integer"), errorCallback);
                return;
            }
            BuyRequest request = prepareBuyRequest(profileId, price, quantity, promotionLabel);
            request.properties["item"] = name;

            this.relationsService.Create(request, this.convertToStringCallback(callback), errorCallback);
        }

        /// <summary>
        /// Uses item.label as the name and leaves promotion handling and profile lookup to the name
        /// overload.
        /// </summary>
        public void BuyItem<TItem>(
            TItem item,
            Price price,
            Action<BuyTransaction> callback,
            Action<System.Exception> errorCallback = null,
            int quantity = 1,
            Belvinia.Entities.PromotionPackage promotion = null)
            where TItem : Item
        {
            if (!ValidatorTools.ArgumentIsNotNull(item, "item", errorCallback))
            {
                return;
            }
            BuyItem(item.label, price, callback, errorCallback, quantity, promotion);
        }

        /// <summary>
        /// Same as the profile-less generic overload, but it turns the promotion into its label
        /// itself and buys for the given profile id.
        /// </summary>
        public void BuyItem<TItem>(
            string profileId,
            TItem item,
            Price price,
            Action<BuyTransaction> callback,
            Action<System.Exception> errorCallback = null,
            int quantity = 1,
            Belvinia.Entities.PromotionPackage promotion = null)
            where TItem : Item
        {
            if (!ValidatorTools.ArgumentIsNotNull(item, "item", errorCallback))
            {
                return;
            }
            string promotionLabel = null;
            if (promotion != null)
            {
                promotionLabel = promotion.label;
            }
            BuyItem(profileId, item.label, price, callback, errorCallback, quantity, promotionLabel);
        }

        /// <summary>
        /// Mirrors the profile-less BuyItem: it resolves the current profile and the promotion
        /// label, then delegates to the profileId variant.
        /// </summary>
        public void BuyPackage(
            string name,
            Price price,
            Action<BuyTransaction> callback,
            Action<System.Exception> errorCallback = null,
            int quantity = 1,
            Belvinia.Entities.PromotionPackage promotion = null)
        {
            if (!ValidatorTools.ArgumentIsNotNull(this.profilesService.CurrentProfile, "profile", errorCallback))
            {
                return;
            }
            if (!ValidatorTools.ArgumentIsNotNull(this.profilesService.CurrentProfile.id, "profile id", errorCallback))
            {
                return;
            }
            string promotionLabel = null;
            if (promotion != null)
            {
                promotionLabel = promotion.label;
            }
            this.BuyPackage(this.profilesService.CurrentProfile.id, name, price, callback, errorCallback, quantity, promotionLabel);
        }

        /// <summary>
        /// Identical to the profileId BuyItem, except that the name is stored under "package_label"
        /// instead of "item".
        /// </summary>
        public void BuyPackage(
            string profileId,
            string name,
            Price price,
            Action<BuyTransaction> callback,
            Action<System.Exception> errorCallback = null,
            int quantity = 1,
            string promotionLabel = null)
        {
            if (!ValidatorTools.StringIsValidUUID(profileId, "profile id", errorCallback))
            {
                return;
            }
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(name, "package label", errorCallback))
            {
                return;
            }
            if (!ValidatorTools.ArgumentIsNotNull(price, "price", errorCallback))
            {
                return;
            }
            if (quantity <= 0)
            {
                CallbackTools.NotifyError(new InvalidSDKUsageException("Quantity  must be positive integer"), errorCallback);
                return;
            }
            BuyRequest request = prepareBuyRequest(profileId, price, quantity, promotionLabel);
            request.properties["package_label"] = name;

            this.relationsService.Create(request, this.convertToStringCallback(callback), errorCallback);
        }

        public void BuyPackage<TPackage>(
            TPackage package,
            Price price,
            Action<BuyTransaction> callback,
            Action<System.Exception> errorCallback = null,
            int quantity = 1,
            Belvinia.Entities.PromotionPackage promotion = null)
            where TPackage : ItemPackage
        {
            if (!ValidatorTools.ArgumentIsNotNull(package, "package", errorCallback))
            {
                return;
            }
            BuyPackage(package.label, price, callback, errorCallback, quantity, promotion);
        }

        public void BuyPackage<TPackage>(
            string profileId,
            TPackage package,
            Price price,
            Action<BuyTransaction> callback,
            Action<System.Exception> errorCallback = null,
            int quantity = 1,
            Belvinia.Entities.PromotionPackage promotion = null)
            where TPackage : ItemPackage
        {
            if (!ValidatorTools.ArgumentIsNotNull(package, "package", errorCallback))
            {
                return;
            }
            string promotionLabel = null;
            if (promotion != null)
            {
                promotionLabel = promotion.label;
            }
            BuyPackage(profileId, package.label, price, callback, errorCallback, quantity, promotionLabel);
        }


        /// <summary>
        /// element_id carries the buyer's profile id. properties is a fresh dictionary that callers
        /// extend with the item or package key afterwards. promotion_label is left out only when
        /// the label is null, so an empty string is still sent.
        /// </summary>
        private BuyRequest prepareBuyRequest(string profileId,
            Price price,
            int quantity,
            string promotionLabel)
        {
            BuyRequest request = new BuyRequest();
            request.element_id = profileId;
            request.properties = new Dictionary<string, object>();
            request.properties["price"] = price;
            request.properties["quantity"] = quantity;
            if (promotionLabel != null)
            {
                request.properties["promotion_label"] = promotionLabel;
            }
            return request;

        }
        /// <summary>
        /// Relation element posted through RelationsService. Its ToDictionary adds relation_type
        /// "Transaction.Buy" and the properties dictionary to the fields produced by
        /// RelationElement.
        /// </summary>
        private class BuyRequest : RelationElement
        {
            public Dictionary<string, object> properties { get; set; }
            public override string TypeInFilter
            {
                get
                {
                    return "Transaction.Buy";
                }
            }

            public override Dictionary<string, object> ToDictionary(bool skipNulls)
            {
                Dictionary<string, object> dictionary = base.ToDictionary(skipNulls);
                AddValueToDictionary("relation_type", this.TypeInFilter, skipNulls, ref dictionary);
                AddValueToDictionary("properties", this.properties, skipNulls, ref dictionary);
                return dictionary;
            }
        }
        #endregion
    }
}
