/*
 * Two visual variants of a class icon: regular and simple.
 */
namespace Selrolor.Zombicide.UI
{
    public enum ClassIconType
	{
        regular,
        simple
    }
}
