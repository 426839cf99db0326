/*
 * One spawn order: zombie species and type, hit points and count.
 */
namespace Selrolor.Zombicide.Ingame
{
	public struct SpawnInfo
	{
		public ZombieSpecies zombieSpecies;
		public ZombieType zombieType;
		public int healthPoints;
		public int count;
	}
}
