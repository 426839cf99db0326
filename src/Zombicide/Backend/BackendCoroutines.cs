/*
 * Lets code that is not a MonoBehaviour start and stop Unity coroutines by running them on the
 * BackendManager singleton, which owns them.
 */
using System.Collections;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
    public static class BackendCoroutines
    {
        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            return Singleton<BackendManager>.Instance.StartCoroutine(routine);
        }

        public static void StopCoroutine(IEnumerator routine)
        {
            // Unity stops a coroutine by IEnumerator only when it is given the same enumerator
            // instance that was started.
            Singleton<BackendManager>.Instance.StopCoroutine(routine);
        }
    }

}
