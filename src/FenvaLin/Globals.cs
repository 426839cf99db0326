namespace FenvaLin
{
    /// <summary>
    /// Global switches of the resources management
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Whether the downloaders check each of their files (otherwise they finish at once)
        /// </summary>
        public static bool NEED_TO_CHECK_FOR_DOWNLOAD_STATIC_DATA = true;
    }
}
