/*
 * Keeps a UI element following a camp building's world transform, with the building chosen in the
 * inspector and the camp buildings and canvas rect supplied by injection.
 */
using Selrolor.Zombicide.Camp;
using Selrolor.Zombicide.Constants;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI
{
    public class UIBuildingFollowCampTransform : UIFollowWorldTransform
    {
        [SerializeField]
        private ConstantsBuildings.Building _building;
        [Inject]
        private CampBuildings _campBuildings;

        [Inject (Id = "ui_canvas")]
        private RectTransform _canvasRect;

        private Transform _myTarget;

        protected override Transform Target
        {
            get
            {
                // The lookup is cached after the first non-null result; while it returns null or
                // the camp buildings aren't injected yet, each read retries.
                if (null == _myTarget && null != _campBuildings)
                {
                    _myTarget = _campBuildings.GetCampBuildingByID(_building);
                }
                return _myTarget;
            }
        }

        protected override RectTransform CanvasRectTransform
        {
            get
            {
                return this._canvasRect;
            }
        }
    }
}
