/*
 * Spawns the rubble prefab named after the selected size; for example, MediumRubble loads
 * Prefabs/Rubble/MediumRubble.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class RubbleSetter : TokenSetter<BoardRubbleToken>
    {
        [SerializeField] PrefabType _rubbleSize;

        protected override void Awake()
        {
            _folderPath = "Prefabs/Rubble/";
            _prefabName = _rubbleSize.ToString();
            base.Awake();
        }

        /// <summary>
        /// Member names are used as prefab file names, so each one has to match an asset in the
        /// rubble folder.
        /// </summary>
        private enum PrefabType
        {
            BigRubble,
            MediumRubble,
            SmallRubble
        }
    }
}
