/*
 * An ability entity with properties and an array of its levels.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface IAbility :
        IEntity,
        IId,
        IProperties
    {
        IAbilityLevel[] Levels { get; }
    }
}
