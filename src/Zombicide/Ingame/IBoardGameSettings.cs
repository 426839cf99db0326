/*
 * Mission ingame settings plus a settable roll result provider and a scavenge zombie HP
 * multiplier.
 */
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.Ingame
{
	public interface IBoardGameSettings : IBackendMissionIngameSettings
	{
        IRollResultProvider RollResultProvider { get; set; }
		decimal ScavengeZombieHpMultiplier { get; }
	}
}
