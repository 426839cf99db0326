/*
 * Property key under which a gacha stores its image reference.
 */
namespace Selrolor.Zombicide.UI.Constants
{
    public static class UIGachasConstants
    {
        public const string PROPERTY_KEY_FOR_IMAGE = "image";
    }
}
