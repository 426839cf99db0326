using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// A price can combine currency, refillable and video parts. Currency is documented as null for
    /// free buys, so test IsCurrencyPresent before using it.
    /// </summary>
    public interface IPrice
    {
        /// <summary>
        /// The price count
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The price currency. May be null if the buying is free.
        /// </summary>
        ICurrency Currency { get; }
        
        /// <summary>
        /// Does currency price exist
        /// </summary>
        bool IsCurrencyPresent { get; }

        /// <summary>
        /// Does refillable price exist
        /// </summary>
        bool IsRefillablePresent { get; }

        /// <summary>
        /// Does video price exist
        /// </summary>
        bool IsVideoPresent { get; }

        /// <summary>
        /// Remaining time to obtain 
        /// </summary>
        int RefillableReadyTime { get; }

        /// <summary>
        /// Time required to finish
        /// </summary>
        int UpdateDuration { get; }
    }
}
