using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Purchases
{
    /// <summary>
    /// Premium has value 0, so an unset type reads as Premium.
    /// </summary>
    public enum BackendPurchaseType
    {
        /// <summary>
        /// Regular premium purchase
        /// </summary>
        Premium,
        /// <summary>
        /// Featured purchase (based un user selection)
        /// </summary>
        Featured,
    }
}
