/*
 * Reactive catalog of gacha items that also reports special-gacha availability and derives a UI
 * count from a number of rewards.
 */
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend.Gachas
{
    public interface IBackendGachasCatalog : IBackendReactiveCatalog<IBackendGachasCatalogItem>
    {
        bool IsSpecialGachaAvailable { get; }
        int UIGachaPalaroidsCount(int rewardsCount);
    }
}
