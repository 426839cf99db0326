using System;
using System.Collections;
using System.Collections.Generic;
using FenvaLin.ResourcesManagement.Loading;
using UnityEngine;

namespace FenvaLin.Loaders.Behaviours
{
    /// <summary>
    /// Loading step that runs its file downloaders and reports when all are done or one failed
    /// </summary>
    public class FilesLoading : MonoBehaviour
    {
        [SerializeField]
        private List<PlayliveFileDownloader> downloaders = new List<PlayliveFileDownloader>();

        /// <summary>
        /// The group of downloaders of the running loading (null before the first one)
        /// </summary>
        [NonSerialized]
        public PlayliveGroupDownloader groupDownloader;

        /// <summary>
        /// Runs the downloaders and calls onDone, or onFail with the first error
        /// </summary>
        public IEnumerator LoadingProcess(Action<FilesLoading> onDone, Action<FilesLoading, Exception> onFail)
        {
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
