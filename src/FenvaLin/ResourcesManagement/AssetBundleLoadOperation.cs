using System.Collections;

namespace FenvaLin.ResourcesManagement
{
    /// <summary>
    /// Loading from an asset bundle, yielded by a coroutine until it is done
    /// </summary>
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !this.IsDone();
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Whether the operation is finished (moves it on when it is not)
        /// </summary>
        public abstract bool IsDone();

        /// <summary>
        /// Gets the error that ended the operation, null on success
        /// </summary>
        public string Error { get; protected set; }
    }
}
