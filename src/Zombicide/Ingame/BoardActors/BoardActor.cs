/*
 * Abstract board element whose concrete subclasses each report their ActorType.
 */
using Selrolor.Zombicide.Ingame.BoardElements;

namespace Selrolor.Zombicide.Ingame.BoardActors
{
    public abstract class BoardActor : BoardElement, IBoardActor
    {
        public abstract ActorType ActorType { get; }
    }
}
