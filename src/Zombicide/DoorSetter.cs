/*
 * Spawns the standard door prefab and, after creation, passes the inspector's open-at-start flag
 * to its token.
 */
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide
{
    public class DoorSetter : TokenSetter<BoardDoorToken>
    {
        public bool openAtStart;

        protected override void Awake()
        {
            _folderPath = "Prefabs/Door/";
            _prefabName = "StandardDoor";
            base.Awake();

            GetAssignedToken().OpenAtStart = openAtStart;
        }
    }
}
