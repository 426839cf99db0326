namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// An object of the backend's data: identified and described by its properties.
    /// </summary>
    public interface IEntity :
        IId,
        IProperties
    {
    }
}
