/*
 * Turn phases numbered 0, 10, 20 and 99; stored ints must match these values.
 */
namespace Selrolor.Zombicide.Ingame
{
	public enum GameTurn
	{
		PlayerTurn = 0,
		ZombiesTurn = 10,
		ZombieSpawnTurn = 20,
		GameOver = 99
	}
}
