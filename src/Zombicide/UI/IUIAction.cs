namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Generic user interface action interface
    /// </summary>
    public interface IUIAction
    {
        /// <summary>
        /// Executing action method
        /// </summary>
        void Execute();
    }
}
