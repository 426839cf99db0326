/*
 * Spawns the exit token prefab, then resets its rotation to identity, replacing the setter
 * rotation that the base copied onto it.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class ExitSetter : TokenSetter<BoardExitToken>
    {
        protected override void Awake()
        {
            _folderPath = "Prefabs/Exit/";
            _prefabName = "ExitToken";
            base.Awake();

            _instance.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }
}
