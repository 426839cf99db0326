using System.Collections.Generic;

namespace Selrolor.Zombicide.Tools
{
    /// <summary>
    /// Pool of reusable lists, for the temporary lists of a single call (components lookups and similar)
    /// </summary>
    /// <typeparam name="T">Element type of the pooled lists</typeparam>
    public static class ListPool<T>
    {
        private static readonly Stack<List<T>> pool = new Stack<List<T>>();

        /// <summary>
        /// Gets an empty list from the pool (a new one when the pool is empty)
        /// </summary>
        public static List<T> Get()
        {
            return ListPool<T>.pool.Count > 0 ? ListPool<T>.pool.Pop() : new List<T>();
        }

        /// <summary>
        /// Clears the list and gives it back to the pool
        /// </summary>
        public static void Release(List<T> list)
        {
            if (list == null || ListPool<T>.pool.Contains(list))
            {
                return;
            }

            list.Clear();
            ListPool<T>.pool.Push(list);
        }
    }
}
