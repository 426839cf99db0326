/*
 * The four directions a swipe input can take.
 */
namespace Selrolor.Zombicide.Ingame
{
	public enum SwipeDirection
	{
		Up,
		Down,
		Left,
		Right
	}
}
