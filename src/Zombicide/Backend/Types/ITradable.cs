/*
 * Anything tradable goes through IId and adds no other members.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ITradable :
        IId
    {
    }
}
