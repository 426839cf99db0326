/*
 * Interface with no members; implementing it adds nothing to a type.
 */
namespace Selrolor.Playlive.Entities
{
    public interface IIAPFulfillable
    {
    }
}
