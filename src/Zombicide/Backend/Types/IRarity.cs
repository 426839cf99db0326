/*
 * Describes a rarity entity by display name, sort order, rarity enum value and metal.
 */
using static Selrolor.Zombicide.Constants.ConstantsRarities;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface IRarity : IEntity
	{
		string Name { get; }
		int Order { get; }
		Selrolor.Zombicide.Constants.ConstantsRarities.Rarities Rarity { get; }
		Metals Metal { get; }
	}
}
