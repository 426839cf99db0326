/*
 * Base for load operations that can be yielded from a Unity coroutine: MoveNext polls IsDone, so
 * the coroutine resumes on the first frame the operation reports done.
 */
using System.Collections;

namespace FenvaLin.ResourcesManagement
{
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

        // Advances the operation when it is not done.
        public abstract bool IsDone();

        public string Error { get; protected set; }
    }
}
