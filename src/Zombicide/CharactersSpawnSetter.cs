/*
 * Spawns the fixed character-spawn prefab; both path fields must be set before base.Awake, which
 * loads the asset from them.
 */
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide
{
    public class CharactersSpawnSetter : TokenSetter<BoardCharacterSpawnerToken>
    {
        protected override void Awake()
        {
            _folderPath = "Prefabs/CharacterSpawner/";
            _prefabName = "CharactersSpawn";
            base.Awake();
        }
    }
}
