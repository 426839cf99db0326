/*
 * Reuses lists of one element type through a static stack. Get pops a list or creates one; Release
 * clears a list and pushes it back, ignoring null and lists already pooled.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Tools
{
    public static class ListPool<T>
    {
        private static readonly Stack<List<T>> pool = new Stack<List<T>>();

        public static List<T> Get()
        {
            return ListPool<T>.pool.Count > 0 ? ListPool<T>.pool.Pop() : new List<T>();
        }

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
