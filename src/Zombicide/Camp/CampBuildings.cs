/*
 * Maps building ids to their Transforms in the camp scene through an inspector array that
 * GetCampBuildingByID searches linearly.
 */
using System;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Camp
{
    public class CampBuildings : MonoBehaviour
    {
        [SerializeField] private CampBuilding[] _buildings;
        
        [Serializable]
        public class CampBuilding
        {
            public ConstantsBuildings.Building Id;
            public Transform BuildingTransform;
        }

        public Transform GetCampBuildingByID(ConstantsBuildings.Building id)
        {
            for (var i = 0; i < _buildings.Length; ++i)
            {
	            // If ids are duplicated, the first matching entry wins.
	            if (_buildings[i].Id == id)
	            {
		            return _buildings[i].BuildingTransform;
	            }
            }

            // No match logs a warning with this component as context and returns null, so callers
            // must handle null.
            Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg($"Camp building: {id}"), this);
            return null;
        }
    }
}
