namespace Selrolor.Zombicide.UI.DataSets
{
    /// <summary>
    /// Generic user interface  data set view
    /// </summary>
    public interface IUIDataSetView
    {
        /// <summary>
        /// Gets source of the view
        /// </summary>
        object Source { get; }
    }
}
