using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary>
    /// Tutorial target bound to IWeaponLevel values; it adds no members.
    /// </summary>
    public class UITutorialTargetDynamicWeapon : UITutorialTarget<IWeaponLevel>
    {
    }
}
