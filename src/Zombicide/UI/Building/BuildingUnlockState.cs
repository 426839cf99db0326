/*
 * Stages of building unlocking, ordered from locked through unlocking to fully unlocked.
 */
namespace Selrolor.Zombicide.UI.Building
{
    public enum BuildingUnlockState
    {
        locked,
        toUnlcok,
        unlocking,
        unlocked
    }
}
