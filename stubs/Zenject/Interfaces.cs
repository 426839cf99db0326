// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// The lifecycle interfaces run by a context (IInitializable, ITickable, ILateTickable, IFixedTickable;
// System.IDisposable is disposed when the context is destroyed) and the installer interface.

namespace Zenject
{
    /// <summary>Initialize() is called once, in the context's Start, on every instance bound to IInitializable
    /// in that context's container, in binding order.</summary>
    public interface IInitializable
    {
        void Initialize();
    }

    /// <summary>Tick() is called every frame (the context's Update) on every instance bound to ITickable.</summary>
    public interface ITickable
    {
        void Tick();
    }

    /// <summary>LateTick() is called every frame (the context's LateUpdate).</summary>
    public interface ILateTickable
    {
        void LateTick();
    }

    /// <summary>FixedTick() is called on the context's FixedUpdate.</summary>
    public interface IFixedTickable
    {
        void FixedTick();
    }

    /// <summary>LateDispose() is called after every IDisposable of the context was disposed.</summary>
    public interface ILateDisposable
    {
        void LateDispose();
    }

    /// <summary>Something that adds bindings to a container.</summary>
    public interface IInstaller
    {
        bool IsEnabled { get; }

        void InstallBindings();
    }
}
