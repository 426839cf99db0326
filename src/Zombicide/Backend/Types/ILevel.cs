/*
 * A level identified only by its integer Number.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ILevel
    {
        int Number { get; }
    }
}
