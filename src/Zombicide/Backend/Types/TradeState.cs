/*
 * A trade status with an optional id and remaining time; unavailable is the default value, with
 * the default status, a null Id and a RemainTime of 0.
 */
using System;

namespace Selrolor.Zombicide.Backend.Types
{
    public struct TradeState
    {
        public TradeState(TradeStatus status, String id = null, Int32 remainTime = 0)
        {
            this.Id = id;
            this.RemainTime = remainTime;
            this.Status = status;
        }

        public String Id;

        public Int32 RemainTime;

        public TradeStatus Status;

        public static readonly TradeState unavailable = default(TradeState);
    }
}
