/*
 * Two gender values, female and male, written in lowercase.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public enum Gender
    {
        female,
        male,
    }
}
