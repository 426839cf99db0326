/*
 * Animation applied to a UI window: none, scaling up, or scaling down.
 */
namespace Selrolor.Zombicide.UI
{
    public enum UIWindowAnimation
    {
        none,
        scaleUp,
        scaleDown
    }
}
