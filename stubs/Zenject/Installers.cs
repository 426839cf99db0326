// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// Installers: MonoInstaller (a MonoBehaviour listed by a context) and ScriptableObjectInstaller
// (an asset listed by a context). Each gets its Container injected before
// InstallBindings is called.

using System;
using UnityEngine;

namespace Zenject
{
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
