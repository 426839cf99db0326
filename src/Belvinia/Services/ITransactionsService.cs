/*
 * Declares purchase operations and transaction history. Items and packages each have four BuyItem
 * or BuyPackage overloads: by name or by typed entity, and for the current profile or for an
 * explicit profileId. Quantity is a signed int defaulting to 1. This interface does not extend
 * IService.
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface ITransactionsService
  {
    /// <summary>
    /// additionalFilters is an optional Criteria applied on top of the caller's own transactions.
    /// </summary>
    void GetMyTransactions(
      Action<Transaction[]> callback,
      Action<Exception> errorCallback = null,
      Criteria additionalFilters = null);

    void BuyItem(
      string name,
      Price price,
      Action<BuyTransaction> callback,
      Action<Exception> errorCallback = null,
      int quantity = 1,
      PromotionPackage promotion = null);

    /// <summary>
    /// Unlike the other overloads, this one takes a promotionLabel string instead of a
    /// PromotionPackage.
    /// </summary>
    void BuyItem(
      string profileId,
      string name,
      Price price,
      Action<BuyTransaction> callback,
      Action<Exception> errorCallback = null,
      int quantity = 1,
      string promotionLabel = null);

    /// <summary>
    /// TItem only needs to derive from Item; no new() constraint applies.
    /// </summary>
    void BuyItem<TItem>(
      TItem item,
      Price price,
      Action<BuyTransaction> callback,
      Action<Exception> errorCallback = null,
      int quantity = 1,
      PromotionPackage promotion = null)
      where TItem : Item;

    void BuyItem<TItem>(
      string profileId,
      TItem item,
      Price price,
      Action<BuyTransaction> callback,
      Action<Exception> errorCallback = null,
      int quantity = 1,
      PromotionPackage promotion = null)
      where TItem : Item;

    void BuyPackage(
      string name,
      Price price,
      Action<BuyTransaction> callback,
      Action<Exception> errorCallback = null,
      int quantity = 1,
      PromotionPackage promotion = null);

    /// <summary>
    /// As with the profile-specific BuyItem by name, the promotion is given as a label string.
    /// </summary>
    void BuyPackage(
      string profileId,
      string name,
      Price price,
      Action<BuyTransaction> callback,
      Action<Exception> errorCallback = null,
      int quantity = 1,
      string promotionLabel = null);

    void BuyPackage<TPackage>(
      TPackage package,
      Price price,
      Action<BuyTransaction> callback,
      Action<Exception> errorCallback = null,
      int quantity = 1,
      PromotionPackage promotion = null)
      where TPackage : ItemPackage;

    void BuyPackage<TPackage>(
      string profileId,
      TPackage package,
      Price price,
      Action<BuyTransaction> callback,
      Action<Exception> errorCallback = null,
      int quantity = 1,
      PromotionPackage promotion = null)
      where TPackage : ItemPackage;
  }
}
