using UnityEngine;

namespace Selrolor.Zombicide.UI.Lists
{
    /// <summary>
    /// Universal, user interface list action
    /// </summary>
    public interface IUIListAction : IUIAction
    {
        /// <summary>
        /// Sets the list item for action
        /// </summary>
        MonoBehaviour Item { set; }
        
        /// <summary>
        /// Sets the list for action
        /// </summary>
        MonoBehaviour List { set; }
    }
}
