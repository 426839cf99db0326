/*
 * Gives an entity a read-only string identifier as its Id.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface IId
    {
        string Id { get; }
    }
}
