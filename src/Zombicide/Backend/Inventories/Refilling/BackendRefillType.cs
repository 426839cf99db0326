namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    /// <summary>
    /// Undefined is the first member with value 0, so a default-initialized field reads as
    /// Undefined (no refilling).
    /// </summary>
    public enum BackendRefillType
    {
        /// <summary>
        /// No refilling (e.g. static rewards inventory)
        /// </summary>
        Undefined,
        /// <summary>
        /// Non-refillable single item (e.g. characters inventory)
        /// </summary>
        Nonrefillable,
        /// <summary>
        /// General refilling (e.g. hardcore lifes)
        /// </summary>
        Energy,
        /// <summary>
        /// Production refilling
        /// </summary>
        Producer,
    }
}
