/*
 * Spawns one board tile prefab chosen in the inspector; the enum member's name is used as the file
 * name in the tile folder, so TILE_2B loads Prefabs/Tile/TILE_2B.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class TileSetter : TokenSetter<BoardTile>
    {
        private const int GRID_SIZE = 20;

        [SerializeField] private PrefabType _tileToSet;

        protected override void Awake()
        {
            _folderPath = "Prefabs/Tile/";
            _prefabName = _tileToSet.ToString();
            base.Awake();
        }

        /// <summary>
        /// Unity stores the enum as an integer index, so inserting members before existing ones
        /// shifts the tiles already chosen in scenes.
        /// </summary>
        private enum PrefabType
        {
            TILE_1B,
            TILE_1C,
            
            TILE_2B,
            TILE_2C,
            
            TILE_4B,

            TILE_5C,
            TILE_5D,
            TILE_5E,
            
            TILE_6B,
            TILE_7B,

            TILE_M,
            TILE_5M,
            TILE_7M,

            TILE_3C
        }
    }
}
