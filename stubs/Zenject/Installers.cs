// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// Installers: plain Installer<TDerived>, MonoInstaller (a MonoBehaviour listed by a context) and
// ScriptableObjectInstaller (an asset listed by a context). Each gets its Container injected before
// InstallBindings is called.

using System;
using UnityEngine;

namespace Zenject
{
    /// <summary>A plain-class installer.</summary>
    public abstract class InstallerBase : IInstaller
    {
        [Inject]
        private DiContainer container = null;

        protected DiContainer Container
        {
            get { return container; }
        }

        public virtual bool IsEnabled
        {
            get { return true; }
        }

        public abstract void InstallBindings();
    }

    /// <summary>An installer run with Installer&lt;T&gt;.Install(container) or container.Install&lt;T&gt;().</summary>
    public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
    {
        public static void Install(DiContainer container)
        {
            container.Instantiate<TDerived>().InstallBindings();
        }
    }

    /// <summary>Base of the MonoBehaviour installers.</summary>
    public abstract class MonoInstallerBase : MonoBehaviour, IInstaller
    {
        [Inject]
        protected DiContainer Container { get; set; }

        /// <summary>A disabled installer component is skipped.</summary>
        public virtual bool IsEnabled
        {
            get { return enabled; }
        }

        public virtual void InstallBindings()
        {
            throw new NotImplementedException(GetType().Name + " does not override InstallBindings.");
        }
    }

    /// <summary>An installer on a game object; a context lists it in its monoInstallers (or installerPrefabs).</summary>
    public class MonoInstaller : MonoInstallerBase
    {
    }

    /// <summary>Base of the ScriptableObject installers.</summary>
    public abstract class ScriptableObjectInstallerBase : ScriptableObject, IInstaller
    {
        [Inject]
        private DiContainer container = null;

        protected DiContainer Container
        {
            get { return container; }
        }

        public virtual bool IsEnabled
        {
            get { return true; }
        }

        public virtual void InstallBindings()
        {
            throw new NotImplementedException(GetType().Name + " does not override InstallBindings.");
        }
    }

    /// <summary>An installer asset; a context lists it in its scriptableObjectInstallers.</summary>
    public class ScriptableObjectInstaller : ScriptableObjectInstallerBase
    {
    }
}
