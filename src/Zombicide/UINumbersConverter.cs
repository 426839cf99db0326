using System.Globalization;

namespace Selrolor.Zombicide
{
    /// <summary>
    /// Converts the numbers shown to the player into their text
    /// </summary>
    public static class UINumbersConverter
    {
        public static string Convert(this int number)
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }
    }
}
