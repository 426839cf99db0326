/*
 * Runs downloaders one after another. Each is started from the previous one's success callback,
 * and onSuccess runs after the last. A failure goes straight to onFail, and the next downloader is
 * never started. StopDownloaders sets a flag that halts the chain and aborts every downloader.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenvaLin.ResourcesManagement.Loading
{
    public class PlayliveGroupDownloader
    {
        private readonly List<PlayliveFileDownloader> downloaders;

        private bool isStopped;

        public PlayliveGroupDownloader(IEnumerable<PlayliveFileDownloader> downloaders)
        {
            // A null list becomes empty and null entries are dropped, so the count and the indexes
            // cover only real downloaders.
            this.downloaders = downloaders != null ? downloaders.Where(downloader => downloader != null).ToList() : new List<PlayliveFileDownloader>();
        }

        // From 0 to 1.
        public float DownloadProgress
        {
            get
            {
                // Averages the downloaders' progress: values of 1 and 0.5 give 0.75. An empty
                // group counts as complete.
                return this.downloaders.Count == 0 ? 1f : this.downloaders.Sum(downloader => downloader.DownloadProgress) / this.downloaders.Count;
            }
        }

        public void RunDownloaders(Action onSuccess, Action<Exception> onFail)
        {
            this.isStopped = false;
            this.RunDownloader(0, onSuccess, onFail);
        }

        private void RunDownloader(int index, Action onSuccess, Action<Exception> onFail)
        {
            if (this.isStopped)
            {
                return;
            }

            // Reaching the end of the list, which happens at once for an empty group, means every
            // downloader succeeded.
            if (index >= this.downloaders.Count)
            {
                onSuccess();
                return;
            }

            // The failure callback goes straight to the caller, so the chain ends at the first
            // downloader that fails.
            this.downloaders[index].RunDownloadingProcess(() => this.RunDownloader(index + 1, onSuccess, onFail), onFail, null);
        }

        public void StopDownloaders()
        {
            this.isStopped = true;
            foreach (PlayliveFileDownloader downloader in this.downloaders)
            {
                downloader.Abort();
            }
        }
    }
}
