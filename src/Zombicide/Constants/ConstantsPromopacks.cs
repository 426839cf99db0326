namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Constants and enums related to the layouts of promotion packs. A layout's id is its name.
    /// </summary>
    public static class ConstantsPromopacks
    {
        public enum Promopacks { promo, starter, character }

        public static Promopacks GetPromopackById(string id)
        {
            return ConstantsEnums.GetValueById(id, null, Promopacks.promo);
        }
    }
}
