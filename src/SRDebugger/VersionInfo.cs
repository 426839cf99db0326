namespace SRDebugger
{
    /// <summary>
    /// SRDebugger version info
    /// </summary>
    public static class VersionInfo
    {
        /// <summary>
        /// Version of SRDebugger in the form of MAJOR.MINOR.REVISION
        /// </summary>
        public const string Version = "1.6.0";
    }
}
