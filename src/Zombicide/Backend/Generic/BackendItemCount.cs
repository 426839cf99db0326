/*
 * Pairs a reference-type item with a count; the default value leaves Item null.
 */
namespace Selrolor.Zombicide.Backend.Generic
{
    public struct BackendItemCount<T> where T : class
    {
        public T Item;
        public int Count;
    }
}
