namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// State of a storage an offline storage synchronizes with.
    /// </summary>
    public enum StorageState
    {
        /// <summary>
        /// The storage cannot be reached.
        /// </summary>
        Unavaliable,

        /// <summary>
        /// The storage holds no data (or data of another storage).
        /// </summary>
        Invalid,

        /// <summary>
        /// The storage holds data written at the status's time.
        /// </summary>
        Avaliable,
    }
}
