/*
 * Holds an inspector-configured array of building entries, each pairing a prefab Transform with a
 * Transform marking where that building belongs.
 */
using System;
using Selrolor.Zombicide.UI;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide
{
    public class BuildingsLoader : MonoBehaviour
    {
        /// <summary>
        /// Serializable so Unity shows each prefab and position pair as an editable row in the
        /// inspector.
        /// </summary>
        [Serializable]
        public class BuildingToBuild
        {
            public Transform _buildingPrefab;
            public Transform _buildingPostion;
        }
        
        [SerializeField] private BuildingToBuild[] _buildingsToBuild;
        
        private void Awake()
        {

        }

        private void OnSelected(IUICallback source)
        {
            
        }
    }
}
