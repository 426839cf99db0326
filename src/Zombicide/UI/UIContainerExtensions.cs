using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Installs data into the containers of an object and of its children, routed by the static type of the data
    /// (see <see cref="UIContainer{T}.InstallInChildren(GameObject, T)"/>)
    /// </summary>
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
