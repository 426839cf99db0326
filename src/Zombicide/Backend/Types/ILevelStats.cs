/*
 * Declares no members; level stats types share only this type.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ILevelStats
    {
    }
}
