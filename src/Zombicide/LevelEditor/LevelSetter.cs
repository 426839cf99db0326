/*
 * Runs in edit mode and holds inspector references to a level's map, goals and tutorial root
 * transforms, next to an enum naming the map's child groups.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.LevelEditor
{
    [ExecuteInEditMode]
    public class LevelSetter : MonoBehaviour
    {
        private enum MapChilds
        {
            TILES,
            DOORS,
            SPAWNERS,
            ZOMBIES,
            CHARACTERS,
            OBJECTIVES,
            EXIT,
            OTHERS
        }

        public Transform _mapRoot;
        public Transform _goalsRoot;
        public Transform _tutorialRoot;
    }
}
