/*
 * Spawns the barricade prefab picked by the serialized size, then gives its token the configured
 * hit points once the base setter has created it.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class BarricadeSetter : TokenSetter<BoardBarricadeToken>
    {
        [SerializeField] private PrefabType _barricadeSize;
        [SerializeField] private int _helthPoints = 9;

        protected override void Awake()
        {
            _folderPath = "Prefabs/Barricade/";
            _prefabName = _barricadeSize.ToString();
            base.Awake();

            // Has to run after base.Awake, because the token only exists once the prefab has been
            // instantiated.
            GetAssignedToken().LifePoints = _helthPoints;
        }

        private enum PrefabType
        {
            BigBarricade,
            SmallBarricade
        }
    }
}
