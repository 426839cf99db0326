namespace Selrolor.Zombicide.UI.DataSets
{
    /// <summary>
    /// Generic user interface data set controller
    /// </summary>
    public interface IUIDataSetController
	{
        /// <summary>
        /// On element action command
        /// </summary>
        /// <param name="action"></param>
        void OnElementAction(IUIDataSetElementAction action);

        /// <summary>
        /// On element instantiate command
        /// </summary>
        /// <param name="view"></param>
        void OnElementInstantiate(IUIDataSetElementView view);

        /// <summary>
        /// On element destroy command
        /// </summary>
        /// <param name="view"></param>
        void OnElementDestroy(IUIDataSetElementView view);
    }
}
