/*
 * Spawns the zombie spawner prefab and sets its token active or inactive from the inspector flag,
 * which is on unless cleared.
 */
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide
{
    public class ZombieSpawnerSetter : TokenSetter<BoardZombieSpawnerToken>
    {
        public bool activeAtStart = true;

        protected override void Awake()
        {
            _folderPath = "Prefabs/ZombieSpawner/";
            _prefabName = "ZombieSpawner";
            base.Awake();
            GetAssignedToken().isActive = activeAtStart;
        }
    }
}
