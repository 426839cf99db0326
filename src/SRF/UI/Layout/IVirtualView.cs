namespace SRF.UI.Layout
{
    /// <summary>
    /// View whose displayed content is supplied through SetDataContext, typed only as object.
    /// </summary>
    public interface IVirtualView
    {
        /// <summary>
        /// Sets the object the virtual view represents/displays
        /// </summary>
        /// <param name="data"></param>
        void SetDataContext(object data);
    }

}
