using UnityEngine;

namespace Selrolor.Zombicide.UI.DataSets
{
    /// <summary>
    /// Generic user interface data set element view
    /// </summary>
    public interface IUIDataSetElementView
    {
        /// <summary>
        /// Gets the data set element data
        /// </summary>
        object Data { get; }
        
        /// <summary>
        /// Gets the data set element index
        /// </summary>
        int Index { get; }
        
        /// <summary>
        /// Gets the data set element indstance
        /// </summary>
        Transform Instance { get; }
        
        /// <summary>
        /// Gets the data set element parent
        /// </summary>
        IUIDataSetView Parent { get; }
    }
}
