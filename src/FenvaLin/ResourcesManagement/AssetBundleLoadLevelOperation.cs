/*
 * Polled operation that waits for the manager to have the bundle loaded, then starts loading a
 * scene from it in the background, replacing the open scenes or added to them. The operation is
 * done when Unity's load request finishes, or when the manager reports an error, which is stored
 * in Error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FenvaLin.ResourcesManagement
{
    public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
    {
        private readonly AssetBundleManager manager;
        private readonly string assetBundleName;
        private readonly string levelName;
        private readonly bool isAdditive;

        private AsyncOperation request;
        private bool isDone;

        public AssetBundleLoadLevelOperation(AssetBundleManager manager, string assetBundleName, string levelName, bool isAdditive)
        {
            this.manager = manager;
            this.assetBundleName = assetBundleName;
            this.levelName = levelName;
            this.isAdditive = isAdditive;
        }

        public override bool IsDone()
        {
            if (this.isDone)
            {
                return true;
            }

            // The bundle is looked up only until the scene request has been started; later calls
            // only check that request.
            if (this.request == null)
            {
                string error;
                LoadedAssetBundle bundle = this.manager.GetLoadedAssetBundle(this.assetBundleName, out error);
                if (!string.IsNullOrEmpty(error))
                {
                    this.Error = error;
                    Debug.LogError(string.Format("[AssetBundleManager] Failed to load scene {0} from {1}: {2}", this.levelName, this.assetBundleName, error));
                    this.isDone = true;
                    return true;
                }

                if (bundle == null)
                {
                    // The bundle is not loaded yet, so the operation stays pending until the next
                    // call.
                    return false;
                }

                this.request = SceneManager.LoadSceneAsync(this.levelName, this.isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            }

            // A null request counts as finished, so the operation cannot stay pending forever.
            this.isDone = this.request == null || this.request.isDone;
            return this.isDone;
        }
    }
}
