using System.Globalization;

namespace Selrolor.Zombicide
{
    public static class UINumbersConverter
    {
        /// <summary>
        /// Uses the invariant culture so the text does not depend on the player's locale.
        /// </summary>
        public static string Convert(this int number)
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }
    }
}
