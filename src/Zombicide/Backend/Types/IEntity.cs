/*
 * Joins IId and IProperties into one contract with no extra members.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface IEntity :
        IId,
        IProperties
    {
    }
}
