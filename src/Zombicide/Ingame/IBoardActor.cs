/*
 * Implemented by anything on the board that reports its actor type.
 */
namespace Selrolor.Zombicide.Ingame
{
	public interface IBoardActor
	{
		ActorType ActorType { get; }
	}
}
