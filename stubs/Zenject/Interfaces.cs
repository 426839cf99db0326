// Replacement for the Zenject dependency-injection library (not Zenject's source): IInitializable and IInstaller.

namespace Zenject
{
    // Initialize() is called once, in the context's Start, on every instance bound to it in that container, in binding order
    public interface IInitializable
    {
        void Initialize();
    }

    public interface IInstaller
    {
        bool IsEnabled { get; }

        void InstallBindings();
    }
}
