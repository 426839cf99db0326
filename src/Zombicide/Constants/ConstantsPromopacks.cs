/*
 * Promopack kinds parsed from bare ids; empty or unknown ids give promo.
 */
namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsPromopacks
    {
        public enum Promopacks { promo, starter, character }

        public static Promopacks GetPromopackById(string id)
        {
            return ConstantsEnums.GetValueById(id, null, Promopacks.promo);
        }
    }
}
