/*
 * Coroutine that runs the serialized downloaders in order through a group downloader. It waits one
 * frame at a time until the group reports success or failure, then calls onDone or onFail with
 * this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FenvaLin.ResourcesManagement.Loading;
using UnityEngine;

namespace FenvaLin.Loaders.Behaviours
{
    public class FilesLoading : MonoBehaviour
    {
        [SerializeField]
        private List<PlayliveFileDownloader> downloaders = new List<PlayliveFileDownloader>();

        /// <summary>
        /// Kept in a public field so other code can read its progress or stop it while loading
        /// runs.
        /// </summary>
        [NonSerialized]
        public PlayliveGroupDownloader groupDownloader;

        public IEnumerator LoadingProcess(Action<FilesLoading> onDone, Action<FilesLoading, Exception> onFail)
        {
            // The callbacks set these flags, and they may fire inside RunDownloaders itself. In
            // that case the loop below ends without waiting a frame.
            bool finished = false;
            Exception error = null;

            this.groupDownloader = new PlayliveGroupDownloader(this.downloaders);
            this.groupDownloader.RunDownloaders(() => finished = true, e =>
            {
                error = e;
                finished = true;
            });

            while (!finished)
            {
                yield return null;
            }

            if (error != null)
            {
                if (onFail != null)
                {
                    onFail(this, error);
                }
            }
            else if (onDone != null)
            {
                onDone(this);
            }
        }
    }
}
