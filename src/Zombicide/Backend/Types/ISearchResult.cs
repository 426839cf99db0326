/*
 * A search result entity that can yield a random weapon identifier.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface ISearchResult : IEntity
	{
		int SearchId { get; }

		string GetRandomWeaponId();
	}
}
