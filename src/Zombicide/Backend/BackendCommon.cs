/*
 * Static helpers for the backend trading code. The first class turns an upgrade's end date and a
 * server timestamp into whole seconds left, and turns those seconds into a speedup fee for each
 * entry of a base price, either for one upgrade or summed over several. The ItemUpgrade overload
 * of CalculateUpgradeSpeedupPriceSafely chains the two steps: it gets the remaining time first,
 * then prices it. It also offers overloads that test whether a trade mode or status equals any of
 * the given targets. The second class builds tagged diagnostic message strings, such as the text
 * of the rejection returned by BackendUpgradableItem.Update.
 */
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace Selrolor.Zombicide.Backend
{
    public static class BackendTradeHelpers
    {
        #region 'Upgrade' logic
        /// <summary>
        /// The remain time may vary even if the upgrade with given ID has not been finished on the server but enough time has passed.
        /// Returns 0 when:
        /// a) Upgrade for the given ID is not found (finished on the server).
        /// b) Upgrade for the given ID has been started but the local server-client time difference is greater than remain time.
        /// </summary>
        /// <remarks>
        /// Please note, that all the calculations are on server side and this method provides TEMPORARY displaing function,
        /// self-validation and integrity checking will have to be performed on server side.
        /// If the method returns 0 you should perform the request for data refreshing on server side.
        /// </remarks>
        /// <returns>seconds</returns>
        public static Int32 CalculateUpgradeRemainTime(Selrolor.Playlive.Entities.ItemUpgrade itemUpgrade, DateTime serverTime)
        {
            if (itemUpgrade == null)
            {
                return 0;
            }

            // Ceiling rounds any partial second up. An EndDate 2.3 s after serverTime gives 3, and
            // one 0.7 s before it gives a value at or below zero, which the check further down
            // turns into 0.
            double remainTime = Math.Ceiling((itemUpgrade.EndDate - serverTime).TotalSeconds);

            // Clamped before the cast, because a double above Int32.MaxValue cannot be represented
            // after the cast to Int32.
            if (remainTime >= Int32.MaxValue)
            {
                return Int32.MaxValue;
            }

            if (remainTime <= 0)
            {
                return 0;
            }
            
            return (Int32)remainTime;
        }

		/// <summary>
		/// Returns 0 when the factors are null or when remainTime is zero or negative, so a
		/// finished upgrade costs nothing to speed up.
		/// </summary>
		public static UInt32 CalculateUpgradeSpeedupFee (UInt32 baseSpeedupCost, Selrolor.Playlive.Entities.SpeedupFactors speedupFactors, Int32 remainTime)
		{
			if (speedupFactors == null)
			{
				return 0;
			}

			if (remainTime > 0)
            {
                // The fee is base × floor(A × t^B + C). For example, base 10, A = 0.5, B = 1, C =
                // 2 and t = 60 give floor(32) × 10 = 320.
                double speedupFee = baseSpeedupCost * Math.Floor(speedupFactors.FactorA * Math.Pow(remainTime, speedupFactors.FactorB) + speedupFactors.FactorC);

                // Clamp to the UInt32 range before casting; negative results, possible with
                // negative factors, become 0.
                if (speedupFee >= UInt32.MaxValue)
                {
                    return UInt32.MaxValue;
                }

                if (speedupFee <= 0)
                {
                    return 0;
                }

                return (UInt32)speedupFee;
			}

			return 0;
		}

        /// <summary>
        /// Returns null if either input is null. Otherwise it returns a new dictionary with the
        /// same keys as the price, each holding that entry's fee boxed as a UInt32; an empty price
        /// gives an empty dictionary.
        /// </summary>
        public static IDictionary<string, object> CalculateUpgradeSpeedupPriceSafely(Selrolor.Playlive.Entities.Price baseSpeedupPrice, Selrolor.Playlive.Entities.SpeedupFactors speedupFactors, Int32 remainTime)
        {
            if (baseSpeedupPrice == null)
            {
                return null;
            }

            if (speedupFactors == null)
            {
                return null;
            }

            Dictionary<string, object> resultPrice = new Dictionary<string, object>();

            foreach (KeyValuePair<string, UInt32> priceEntry in baseSpeedupPrice)
            {
                resultPrice[priceEntry.Key] = CalculateUpgradeSpeedupFee(baseSpeedupPrice[priceEntry.Key], speedupFactors, remainTime);
            }

            return resultPrice;
        }

        /// <summary>
        /// Same null rules as the single-time overload, with remainTimes also required. An empty
        /// remainTimes list gives an empty dictionary, because no key is written until the inner
        /// loop runs.
        /// </summary>
        public static IDictionary<string, object> CalculateUpgradeSpeedupCombinedPriceSafely(Selrolor.Playlive.Entities.Price baseSpeedupPrice, Selrolor.Playlive.Entities.SpeedupFactors speedupFactors, List<Int32> remainTimes)
        {
            if (baseSpeedupPrice == null)
            {
                return null;
            }

            if (speedupFactors == null)
            {
                return null;
            }

            if (remainTimes == null)
            {
                return null;
            }

            Dictionary<string, object> resultPrice = new Dictionary<string, object>();

            foreach (KeyValuePair<string, UInt32> priceEntry in baseSpeedupPrice)
            {
                for (int i = 0; i < remainTimes.Count; ++i)
                {
                    // Reads the running total for this key; on the first remain time there is no
                    // entry yet, so the `?? 0` starts the sum at zero. With fees of 320 and 620
                    // for two upgrades, the key ends at 940.
                    UInt32 priceElementValue = BackendHelpers.GetUintSafely(resultPrice, priceEntry.Key) ?? 0;
                    UInt32 speedupFee = CalculateUpgradeSpeedupFee(baseSpeedupPrice[priceEntry.Key], speedupFactors, remainTimes[i]);
                    resultPrice[priceEntry.Key] = priceElementValue + speedupFee;
                }
            }

            return resultPrice;
        }

        /// <summary>
        /// Derives the remaining time from serverTime, then prices every entry of the upgrade's
        /// base speedup price with the upgrade's own factors.
        /// </summary>
        public static IDictionary<string, object> CalculateUpgradeSpeedupPriceSafely (Selrolor.Playlive.Entities.ItemUpgrade serverItemUpgrade, DateTime serverTime)
        {
            if (serverItemUpgrade == null)
            {
                return null;
            }

            return CalculateUpgradeSpeedupPriceSafely(serverItemUpgrade.UpgradePrice.BaseSpeedupPrice, serverItemUpgrade.UpgradePrice.Factors, CalculateUpgradeRemainTimeSafely(serverItemUpgrade, serverTime));
		}

		public static Int32 CalculateUpgradeRemainTimeSafely (Selrolor.Playlive.Entities.ItemUpgrade itemUpgrade, DateTime serverTime)
		{
            return CalculateUpgradeRemainTime(itemUpgrade, serverTime);
		}
		#endregion

        #region 'TradeMode' logic
        /// <summary>
        /// For one or two targets, C# overload resolution picks these fixed-arity forms ahead of
        /// the params overload below.
        /// </summary>
        public static Boolean IsInTradeMode(Types.TradeMode tradeMode, Types.TradeMode targetTradeMode)
        {
            return tradeMode == targetTradeMode;
        }

        public static Boolean IsInTradeMode(Types.TradeMode tradeMode, Types.TradeMode targetTradeMode1, Types.TradeMode targetTradeMode2)
        {
            return (tradeMode == targetTradeMode1) || (tradeMode == targetTradeMode2);
        }

        /// <summary>
        /// A null or empty target array yields false. The scan runs from last to first, which does
        /// not change the result, since any match returns true.
        /// </summary>
        public static Boolean IsInTradeMode(Types.TradeMode tradeMode, params Types.TradeMode[] targetTradeModes)
        {
            if (targetTradeModes == null)
            {
                return false;
            }

            for (Int32 i = targetTradeModes.Length - 1; i >= 0; --i)
            {
                if (tradeMode == targetTradeModes[i])
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region 'TradeStatus' logic
        public static Boolean IsInTradeStatus(Types.TradeStatus tradeStatus, Types.TradeStatus targetTradeStatuse)
        {
            return tradeStatus == targetTradeStatuse;
        }

        public static Boolean IsInTradeStatus(Types.TradeStatus tradeStatus, Types.TradeStatus targetTradeStatuse1, Types.TradeStatus targetTradeStatuse2)
        {
            return tradeStatus == targetTradeStatuse1 || tradeStatus == targetTradeStatuse2;
        }

        public static Boolean IsInTradeStatus(Types.TradeStatus tradeStatus, params Types.TradeStatus[] targetTradeStatuses)
        {
            if (targetTradeStatuses == null)
            {
                return false;
            }

            for (Int32 i = targetTradeStatuses.Length - 1; i >= 0; --i)
            {
                if (tradeStatus == targetTradeStatuses[i])
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }

    /// <summary>
    /// Each method returns a fixed tagged message. When a context is passed, its GetObjectLabel
    /// text is embedded in the message; otherwise a generic variant without a label is returned.
    /// </summary>
    public static class BackendTradeAssertsMessages
    {
        #region Methods
        public static String GetTradingEntityNotDefinedMsg(Object context = null)
        {
            return context != null ? String.Format("[DB][Trading] Trading operation entity not defined for '{0}'", context.GetObjectLabel()) : "[DB][Trading] Trading operation entity not defined";
        }

        public static String GetUnlockNotDefinedMsg(Object context = null)
        {
            return context != null ? String.Format("[Backend] Unlock not defined for '{0}'", context.GetObjectLabel()) : "[Backend] Unlock not defined";
        }

        public static String GetUnlockResourceNotFoundMsg(Object context = null)
        {
            return context != null ? String.Format("[Backend] Unlock resource '{0}' not found", context.GetObjectLabel()) : "[Backend] Unlock resource not found";
        }

        public static String GetUpdateNotDefinedMsg(Object context = null)
        {
            return context != null ? String.Format("[Backend] Update not defined for '{0}'", context.GetObjectLabel()) : "[Backend] Update not defined";
        }

        public static String GetUpdateResourceNotFoundMsg(Object context = null)
        {
            return context != null ? String.Format("[Backend] Update resource '{0}' not found", context.GetObjectLabel()) : "[Backend] Update resource not found";
        }

        public static String GetUpdatesNotDefinedMsg(Object context = null)
        {
            return context != null ? String.Format("[Backend] Updates not defined for '{0}'", context.GetObjectLabel()) : "[Backend] Updates not defined";
        }

        public static String GetUpdatesCountNotDefinedMsg(Object context = null)
        {
            return context != null ? String.Format("[Backend] Updates count not defined for '{0}'", context.GetObjectLabel()) : "[Backend] Updates count not defined";
        }
        #endregion
    }
}
