// Replacement for the Zenject dependency-injection library (not Zenject's source): MonoInstaller and
// ScriptableObjectInstaller, each given its Container before InstallBindings is called.

using System;
using UnityEngine;

namespace Zenject
{
    public abstract class MonoInstallerBase : MonoBehaviour, IInstaller
    {
        [Inject]
        protected DiContainer Container { get; set; }

        // a disabled installer component is skipped
        public virtual bool IsEnabled
        {
            get { return enabled; }
        }

        public virtual void InstallBindings()
        {
            throw new NotImplementedException(GetType().Name + " does not override InstallBindings.");
        }
    }

    public class MonoInstaller : MonoInstallerBase
    {
    }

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

    public class ScriptableObjectInstaller : ScriptableObjectInstallerBase
    {
    }
}
