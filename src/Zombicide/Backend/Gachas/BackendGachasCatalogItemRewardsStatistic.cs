/*
 * Minimum and maximum reward counts returned by a gacha item's statistics query.
 */
namespace Selrolor.Zombicide.Backend.Gachas
{
    public struct BackendGachasCatalogItemRewardsStatistic
    {
        public int MinCount;
        public int MaxCount;
    }
}
