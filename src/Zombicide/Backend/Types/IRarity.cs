using static Selrolor.Zombicide.Constants.ConstantsRarities;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface IRarity : IEntity
	{
		string Name { get; }
		int Order { get; }
		Rarities Rarity { get; }
		Metals Metal { get; }
	}
}
