/*
 * Feeds the class icon base the class of the installed weapon static info, or null when none is
 * installed.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponClassIcon : UIClassIcon<IWeaponStaticInfo>
    {
        protected override IClass GetClass()
        {
            return Data != null ? Data.Class : null;
        }
    }
}
