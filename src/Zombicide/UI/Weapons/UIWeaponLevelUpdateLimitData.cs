/*
 * A weapon level limit entry: a number and whether that limit is passed, current or locked.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
	public struct UIWeaponLevelUpdateLimitData
    {
        public int Number;
        public LimitState State;

        public enum LimitState
        {
            passed,
            current,
            locked
        }
    }
}
