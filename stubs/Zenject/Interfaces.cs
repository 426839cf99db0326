// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// The lifecycle interface run by a context (IInitializable; System.IDisposable is disposed when the context
// is destroyed) and the installer interface.

namespace Zenject
{
    /// <summary>Initialize() is called once, in the context's Start, on every instance bound to IInitializable
    /// in that context's container, in binding order.</summary>
    public interface IInitializable
    {
        void Initialize();
    }

    /// <summary>Something that adds bindings to a container.</summary>
    public interface IInstaller
    {
        bool IsEnabled { get; }

        void InstallBindings();
    }
}
