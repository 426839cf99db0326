/*
 * Checks that the asset bundles in filesToLoad, plus their dependencies, already exist locally. It
 * steps through them one at a time through the base downloader's OnFileLoaded and
 * DownloadContentFail. Once finished it runs PostDownloading, which can hand off to a configured
 * bundle loader. RunDownloadingProcess stores the callbacks and must pass its manifest check
 * before DownloadFiles expands the list and starts the walk.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaLin.ResourcesManagement.Loading
{
    public class PlayliveBundleDownloader : PlayliveFileDownloader
    {
        [SerializeField, Header("Bundle")]
        protected bool autoDestroy = false;

        [SerializeField]
        protected PlayliveBundleBaseLoader Loader;

        public override long DownloadSize
        {
            // Reports zero no matter how many files are queued.
            get { return 0; }
        }

        public override void RunDownloadingProcess(System.Action onSuccess, System.Action<Exception> onFail, System.Action<PlayliveFileDownloader> onStart)
        {
            this.OnDownloadingStart = onStart;
            this.onDownloadingDone = onSuccess;
            this.onDownloadingFail = onFail;

            if (!Utility.IsPlatformManifestLoaded())
            {
                if (onFail != null)
                {
                    // The callbacks are stored before this check, so onFail is both invoked here
                    // and kept on the fields.
                    onFail(new Exception("Platform manifest is not loaded!"));
                }
                return;
            }

            DownloadFiles();
        }

        protected override void DownloadFiles()
        {
            System.Collections.Generic.List<string> bundleDepedencies = new System.Collections.Generic.List<string>();

            foreach (string d in filesToLoad)
            {
                // One shared list gathers the dependencies of every file. For example, filesToLoad
                // ["a"] with a depending on ["b","c"] becomes ["a","b","c"], and the Contains
                // check adds a dependency shared by two files only once.
                AssetBundleManager.Instance.GetAssetBundleDependencies(d, ref bundleDepedencies);
            }
            foreach (string d in bundleDepedencies)
            {
                if (!filesToLoad.Contains(d))
                {
                    filesToLoad.Add(d);
                }
            }
            // Restarts the walk at index zero.
            fileLoadedCount = 0;
            DownloadNextFile();
        }

        public void SetAutoDestroy()
        {
            autoDestroy = true;
        }

        protected override void PostDownloading()
        {
            base.PostDownloading();

            if (Loader)
            {
                // Unity's object bool check skips a null or destroyed Loader; calling StartLoading
                // without arguments gives it no success callback.
                Loader.StartLoading();
            }
        }

        protected override void DownloadNextFile()
        {
            // When the global flag is false, every file is skipped and downloading finishes at
            // once.
            if (fileLoadedCount < filesToLoad.Count && Globals.NEED_TO_CHECK_FOR_DOWNLOAD_STATIC_DATA)
            {
                string fileBundleName = AssetBundleManager.Instance.RemapVariantName(filesToLoad[fileLoadedCount]);
                if (FENVALIN2017NoPlaylive.IsAssetBundleExist(fileBundleName))
                {
                    OnFileLoaded();
                }
                else
                {
                    // The doubled braces print literal braces, so bundle "ui" gives "Failed to
                    // load asset bundle {ui}. Asset bundle not found".
                    DownloadContentFail(new InvalidOperationException(string.Format("Failed to load asset bundle {{{0}}}. Asset bundle not found", fileBundleName)), null);
                }
            }
            else
            {
                PostDownloading();
            }
        }
    }
}
