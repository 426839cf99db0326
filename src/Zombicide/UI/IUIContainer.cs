namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Universal, user interface container interface: the common base of the strict typed containers
    /// </summary>
    public interface IUIContainer
    {
    }

    /// <summary>
    /// Universal, user interface container interface, for strict typed containers
    /// </summary>
    /// <typeparam name="T">Reference type for container, accepted as install paramater</typeparam>
    public interface IUIContainer<in T> : IUIContainer
    {
        /// <summary>
        /// Method for installing container
        /// </summary>
        /// <param name="value"><see cref="T"/> type value for container installation</param>
        void Install(T value);
    }
}
