using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend.Inventories
{
    /// <summary>
    /// The inventory's view of the catalog: the resources that can be held or traded (achievements, currencies, gachas,
    /// IAP packages, items, item packages, settings) by label.
    /// </summary>
    public interface IBackendInventoryCatalog : IBackendCatalog<IBackendInventoryCatalogItem>
    {
    }
}
