/*
 * Extension methods that forward a value to UIContainer<T>.InstallInChildren from a GameObject or
 * a Component, with T inferred at the call site.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    // Routed by the static type of the data
    public static class UIContainerExtensions
    {
        public static void InstallInChildren<T>(this GameObject target, T value)
        {
            UIContainer<T>.InstallInChildren(target, value);
        }

        public static void InstallInChildren<T>(this Component target, T value)
        {
            UIContainer<T>.InstallInChildren(target, value);
        }
    }
}
