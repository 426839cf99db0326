namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// A store purchase validated by the platform, whose content is to be delivered to the player.
    /// </summary>
    public interface IIAPFulfillable
    {
        /// <summary>
        /// Store product bought.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Store transaction of the purchase.
        /// </summary>
        string TransactionId { get; }

        /// <summary>
        /// Whether the content has been delivered.
        /// </summary>
        bool IsFulfilled { get; }
    }
}
