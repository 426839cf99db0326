/*
 * Scene component that holds a list of file names and reports progress, start, success and failure
 * through callbacks. RunDownloadingProcess stores the callbacks, fires the start callback and
 * resets state before stepping through the files. When the download check is off, it marks every
 * file loaded and reports success. Abort drops the stored callbacks and sets a flag that each
 * later step checks, so an aborted run reports nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaLin.ResourcesManagement.Loading
{
    // Offline no file can be downloaded, so any file to load fails.
    public class PlayliveFileDownloader : MonoBehaviour, IPlayliveDownloader
    {
        [SerializeField, Header("Files")]
        protected List<string> filesToLoad = new List<string>();

        protected int fileLoadedCount;

        protected bool isDone;

        protected bool isAborted;

        protected System.Action<PlayliveFileDownloader> OnDownloadingStart;

        protected System.Action onDownloadingDone;

        protected System.Action<Exception> onDownloadingFail;

        /// <summary>
        /// With no files, progress is 1 once done and 0 before. Otherwise it is the loaded
        /// fraction, clamped to 0..1: 2 of 4 files gives 0.5.
        /// </summary>
        public virtual float DownloadProgress
        {
            get
            {
                if (this.filesToLoad.Count == 0)
                {
                    return this.isDone ? 1f : 0f;
                }

                return Mathf.Clamp01(this.fileLoadedCount / (float)this.filesToLoad.Count);
            }
        }

        public virtual long DownloadSize
        {
            get { return 0; }
        }

        public List<string> FilesToLoad
        {
            get { return this.filesToLoad; }
        }

        public virtual void RunDownloadingProcess(System.Action onSuccess, System.Action<Exception> onFail, System.Action<PlayliveFileDownloader> onStart)
        {
            this.OnDownloadingStart = onStart;
            this.onDownloadingDone = onSuccess;
            this.onDownloadingFail = onFail;

            if (this.OnDownloadingStart != null)
            {
                this.OnDownloadingStart(this);
            }

            this.DownloadFiles();
        }

        public virtual void Abort()
        {
            this.isAborted = true;
            // Clearing the callbacks as well as setting the flag stops any later step from
            // reporting.
            this.onDownloadingDone = null;
            this.onDownloadingFail = null;
        }

        protected virtual void DownloadFiles()
        {
            // The reset lets the same downloader run again after an abort or an earlier run.
            this.isAborted = false;
            this.isDone = false;
            this.fileLoadedCount = 0;
            this.DownloadNextFile();
        }

        protected virtual void DownloadNextFile()
        {
            // When the check flag is false, every remaining file is skipped and the run finishes
            // as a success.
            if (this.fileLoadedCount < this.filesToLoad.Count && Globals.NEED_TO_CHECK_FOR_DOWNLOAD_STATIC_DATA)
            {
                string fileName = this.filesToLoad[this.fileLoadedCount];
                // The doubled braces in the format string print literal braces around the file
                // name.
                this.DownloadContentFail(new InvalidOperationException(string.Format("Failed to download file {{{0}}}. Files cannot be downloaded in the offline build", fileName)), fileName);
            }
            else
            {
                this.PostDownloading();
            }
        }

        /// <summary>
        /// Counts one file and moves on to the next, unless the run was aborted.
        /// </summary>
        protected virtual void OnFileLoaded()
        {
            if (this.isAborted)
            {
                return;
            }

            this.fileLoadedCount++;
            this.DownloadNextFile();
        }

        protected virtual void DownloadContentFail(Exception error, string fileName)
        {
            if (this.isAborted)
            {
                return;
            }

            // After a failure no later file is tried; the run ends with the fail callback.
            Debug.LogError(string.Format("[PlayliveFileDownloader] {0}", error.Message));
            if (this.onDownloadingFail != null)
            {
                this.onDownloadingFail(error);
            }
        }

        protected virtual void PostDownloading()
        {
            if (this.isAborted)
            {
                return;
            }

            // The count is set to the total so DownloadProgress reads 1 even when files were
            // skipped.
            this.fileLoadedCount = this.filesToLoad.Count;
            this.isDone = true;
            if (this.onDownloadingDone != null)
            {
                this.onDownloadingDone();
            }
        }
    }
}
