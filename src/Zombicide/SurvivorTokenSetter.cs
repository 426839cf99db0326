/*
 * Spawns the survivor token prefab; SetPrefab fills the path fields and has to run before
 * base.Awake loads the asset.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class SurvivorTokenSetter : TokenSetter<BoardSurvivorToken>
    {
        protected void SetPrefab()
        {
            _folderPath = "Prefabs/Objective/";
            _prefabName = "SurvivorToken";
        }

        protected override void Awake()
        {
            SetPrefab();
            base.Awake();
        }
    }
}
