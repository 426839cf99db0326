using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tutorial;

namespace Selrolor.Zombicide.Backend.Tutorials
{
    // PropertyChanged names the changed step's id.
    public interface IBackendTutorial :
        ITutorialStepsState,
        IInitializable,
        IId,
        INotifyPropertyChanged
    {
    }
}
