/*
 * An identified, notifying item that exposes an integer Count.
 */
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICountable :
        IId,
        INotifyPropertyChanged
    {
        int Count { get; }
    }
}
