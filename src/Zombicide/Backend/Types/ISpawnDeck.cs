/*
 * A spawn deck entity that holds its cards as an array.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface ISpawnDeck : IEntity
	{
		ISpawnDeckCard[] Cards { get; }
	}
}
