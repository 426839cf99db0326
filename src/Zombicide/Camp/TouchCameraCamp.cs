/*
 * Supplies the camp camera's pan limits and zoom sizes from inspector values to the TouchCamera
 * base class. It also answers whether the pointer is over UI. That check raycasts the current
 * mouse position against the raycaster on the injected UI canvas. A hit of any UI element counts
 * as over UI.
 */
using System.Collections.Generic;
using Selrolor;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Camp
{
    using UnityEngine.EventSystems;
    public class TouchCameraCamp : TouchCamera
    {
        [SerializeField]
        private float _minX = 0f;

        [SerializeField]
        private float _maxX = 0f;

        [SerializeField]
        private float _minY = 0f;

        [SerializeField]
        private float _maxY = 0f;
        
        [SerializeField]
        private float _cameraMinSize = 0f;

        [SerializeField]
        private float _camerMaxSize = 0f;

        [SerializeField]
        private float _camerMinJumpSize = 0f;

        /// <summary>
        /// Canvas bound under the id "ui_canvas"; its raycaster decides what counts as UI.
        /// </summary>
        [Inject(Id = "ui_canvas")]
        private RectTransform _canvas = null;

        private BaseRaycaster _raycaster = null;
        /// <summary>
        /// The result list and pointer data are kept and reused, so each check allocates nothing
        /// new.
        /// </summary>
        private List<RaycastResult> _raycastResults = new List<RaycastResult>();
        private PointerEventData _pointerEventData = new PointerEventData(EventSystem.current);

        protected override float MinX
        {
            get
            {
                return _minX;
            }
        }

        protected override float MaxX
        {
            get
            {
                return _maxX;
            }
        }

        protected override float MinY
        {
            get
            {
                return _minY;
            }
        }

        protected override float MaxY
        {
            get
            {
                return _maxY;
            }
        }

        protected override float CameraMinSize
        {
            get
            {
                return _cameraMinSize;
            }
        }

        protected override float CameraMaxSize
        {
            get
            {
                return _camerMaxSize;
            }
        }

        protected override float CameraMinJumpSize
        {
            get
            {
                return _camerMinJumpSize;
            }
        }

        protected override bool IsPointerOverUIOBject
        {
            get
            {
                return CheckIfOverUI();
            }
        }

        /// <summary>
        /// Looked up lazily and cached; while the canvas or its raycaster is missing, the lookup is
        /// retried on every call.
        /// </summary>
        private BaseRaycaster Raycaster
        {
            get
            {
                if (null == _raycaster)
                {
                    if (_canvas != null)
                    {
                        _raycaster = _canvas.GetComponent<BaseRaycaster>();
                    }
                }
                return _raycaster;
            }
        }

        private bool CheckIfOverUI()
        {
            // With no raycaster the pointer is never treated as over UI, so camera input stays
            // active.
            if (null == Raycaster)
            {
                return false;
            }

            _pointerEventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            _raycastResults.Clear();
            Raycaster.Raycast(_pointerEventData, _raycastResults);
            // Any hit at all counts, whatever element it is.
            return _raycastResults.Count > 0;
        }
    }
}
