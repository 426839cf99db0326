// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): the hidden behaviour that hands the
// ends of the requests back to the player's main thread, from its Update, as BestHTTP does with its own updater object.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
    internal sealed class HTTPCallbackPump : MonoBehaviour
    {
        static readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();
        static HTTPCallbackPump instance;

        // main thread only
        internal static void EnsureExists()
        {
            if (instance != null) return;
            var go = new GameObject("BestHTTP.CallbackPump");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            instance = go.AddComponent<HTTPCallbackPump>();
        }

        // any thread
        internal static void Enqueue(Action end) { pending.Enqueue(end); }

        void Update()
        {
            int count = pending.Count;
            for (int i = 0; i < count && pending.TryDequeue(out Action end); i++)
            {
                try { end(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
