/*
 * Describes one spawn card: zombie species and type, minimum and maximum hit points and counts,
 * and separate weights named first, blue, yellow, orange and red.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface ISpawnDeckCard
	{
		ZombieSpecies ZombieSpecies { get; }
		ZombieType ZombieType { get; }
		int MinimumHP { get; }
		int MaximumHP { get; }
		int MinimumCount { get; }
		int MaximumCount { get; }
		int WeightFirst { get; }
		int WeightBlue { get; }
		int WeightYellow { get; }
		int WeightOrange { get; }
		int WeighthRed { get; }
	}
}
