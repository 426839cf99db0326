namespace Selrolor.Jaldator.Backend.Gachas
{
    public struct BackendGachasCatalogItemRewardsStatistic
    {
        public int MinCount;
        public int MaxCount;
    }
}
