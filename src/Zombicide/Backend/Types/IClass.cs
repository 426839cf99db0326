/*
 * A character class entity with its class constant and a name.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IClass :
        IEntity,
        IId,
        IProperties
    {
        ConstantsClasses.Classes Class { get; }
        string Name { get; }
    }
}
