/*
 * Turns the download check back on, then asks the project to restart, with an exception saying
 * that cached files are missing.
 */
using System;
using Selrolor.Zombicide.Loading;

namespace FenvaLin
{
    public static class Helpers
    {
        public static void RestartLoadingWithoughSkippingCachedFiles()
        {
            Globals.NEED_TO_CHECK_FOR_DOWNLOAD_STATIC_DATA = true;
            ProjectRestarter.RequestRestart(new InvalidOperationException("Cached files are missing, loading is restarted"));
        }
    }
}
