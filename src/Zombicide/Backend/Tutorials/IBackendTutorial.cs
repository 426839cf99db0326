using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tutorial;

namespace Selrolor.Zombicide.Backend.Tutorials
{
    /// <summary>
    /// States of the tutorial's steps, kept for the player; reports a changed step (the property name is its id).
    /// </summary>
    public interface IBackendTutorial :
        ITutorialStepsState,
        IInitializable,
        IId,
        INotifyPropertyChanged
    {
    }
}
