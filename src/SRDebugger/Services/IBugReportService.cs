namespace SRDebugger.Services
{
    /// <summary>
    /// Bug report capture and upload service.
    /// </summary>
    public interface IBugReportService
    {
        /// <summary>
        /// Sends a bug report to the configured service.
        /// </summary>
        /// <param name="report">Report.</param>
        /// <param name="completeHandler">Delegate to call when report upload is complete.</param>
        /// <param name="progressCallback">Delegate to call with progress updates.</param>
        void SendBugReport(BugReport report, BugReportCompleteCallback completeHandler, BugReportProgressCallback progressCallback = null);
    }

    /// <summary>
    /// Reports the outcome of SendBugReport, with an error message string alongside the success
    /// flag.
    /// </summary>
    public delegate void BugReportCompleteCallback(bool didSucceed, string errorMessage);

    /// <summary>
    /// Progress updates during SendBugReport; optional there, since that parameter defaults to
    /// null.
    /// </summary>
    public delegate void BugReportProgressCallback(float progress);
}
