/*
 * Tutorial target bound to ICharacter values; it adds no members.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialTargetDynamicCharacter : UITutorialTarget<ICharacter>
    {
    }
}
