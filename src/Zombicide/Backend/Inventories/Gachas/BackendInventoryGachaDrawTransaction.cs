namespace Selrolor.Zombicide.Backend.Inventories.Gachas
{
    /// <summary>
    /// Gacha draws: the draw prices paid and the rewards drawn.
    /// </summary>
    public class BackendInventoryGachaDrawTransaction : BackendInventoryChanges, IBackendInventoryGachaDrawTransaction
    {
        public BackendInventoryGachaDrawTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
