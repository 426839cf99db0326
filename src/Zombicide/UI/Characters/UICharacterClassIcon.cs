/*
 * Supplies the character's class to the shared class icon view.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterClassIcon : UIClassIcon<ICharacterStaticInfo>
    {
        protected override IClass GetClass()
        {
            return Data?.Class;
        }
    }
}
