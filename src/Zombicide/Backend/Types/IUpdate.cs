/*
 * An update is a buyable thing and declares nothing more.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface IUpdate :
        IBuyable
    {
    }
}
