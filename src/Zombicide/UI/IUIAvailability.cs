namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Generic user interface availabillity interface
    /// </summary>
    public interface IUIAvailability
    {
        /// <summary>
        /// Indicates whetever user interface element is available or not
        /// </summary>
        bool IsAvailable { get; }
    }
}
