/*
 * One numbered ability level with a name, a description, skills and properties.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IAbilityLevel :
        ILevel,
        IProperties
    {
        string Description { get; }
        string Name { get; }
        IList<ISkill> Skills { get; }
    }
}
