using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Generic user interface callback interface
    /// </summary>
    public interface IUICallback
    {
        /// <summary>
        /// Command to verify if current event is synchronous one, OnExecute callback should be called directly
        /// </summary>
        event UnityAction<IUICallback> OnExecute;
    }
}
