namespace Selrolor.Zombicide.Backend.Inventories.Gachas
{
    /// <summary>
    /// Result of gacha draws: the draw prices paid and the rewards drawn.
    /// </summary>
    public interface IBackendInventoryGachaDrawTransaction : IBackendInventoryChanges
    {
    }
}
