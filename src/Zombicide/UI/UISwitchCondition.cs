/*
 * Comparison mode for a UI switch: match when the values are equal or when they are not.
 */
namespace Selrolor.Zombicide.UI
{
    public enum UISwitchCondition
    {
        Equal,
        NotEqual
    }
}
