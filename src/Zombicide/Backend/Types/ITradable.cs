namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// An object that takes part in trading operations (buying, updating, selling, exchanging, purchasing),
    /// identified by the item it is traded as.
    /// </summary>
    public interface ITradable :
        IId
    {
    }
}
