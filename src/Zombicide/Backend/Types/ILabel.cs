/*
 * Gives an object a string Label that is read-only through this interface.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ILabel
    {
        string Label { get; }
    }
}
