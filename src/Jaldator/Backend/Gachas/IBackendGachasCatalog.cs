using Selrolor.Jaldator.Backend.Catalogs;

namespace Selrolor.Jaldator.Backend.Gachas
{
    public interface IBackendGachasCatalog : IBackendReactiveCatalog<IBackendGachasCatalogItem>
    {
        bool IsSpecialGachaAvailable { get; }
        int UIGachaPalaroidsCount(int rewardsCount);
    }
}
