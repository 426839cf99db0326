/*
 * At Awake, loads a prefab from Resources at the folder plus name, instantiates it with this
 * object's position, rotation and scale, and caches its component of type T. Subclasses fill both
 * path fields before calling base.Awake. In play mode the instance becomes a child; in edit mode
 * it stays unparented, is flagged not to be saved, and is destroyed together with the setter.
 */
using UnityEngine;

namespace Selrolor.Zombicide
{
    [ExecuteInEditMode]
    public class TokenSetter<T> : MonoBehaviour, ITokenSetter
    {
        protected T _assignedToken;
        protected GameObject _instance;
        protected string _folderPath = string.Empty;
        protected string _prefabName = string.Empty;

        protected virtual void Awake()
        {
            CreatePrefab();
        }

        private void CreatePrefab()
        {
            _instance = Instantiate(UnityEngine.Resources.Load(_folderPath + _prefabName, typeof(GameObject))) as GameObject;

            _instance.transform.position = transform.position;
            _instance.transform.rotation = transform.rotation;
            _instance.transform.localScale = transform.localScale;

            // Stays unset if the prefab has no component of type T.
            _assignedToken = _instance.GetComponent<T>();

            if (Application.isPlaying)
            {
                _instance.transform.SetParent(transform);
            }
            else
            {
                _instance.hideFlags = HideFlags.DontSave;
            }
            // Runs after the token is cached and the instance is parented, so overrides can read
            // the instance.
            OnPrefabCreated();
        }

        protected virtual void OnDestroy()
        {
            if (!Application.isPlaying && _instance != null)
            {
                DestroyImmediate(_instance);
            }
        }

        protected virtual void OnPrefabCreated()
        {
        }

        public T GetAssignedToken()
        {
            return _assignedToken;
        }

        public GameObject AssignedGameObject
        {
            get { return (_assignedToken as MonoBehaviour).gameObject; }
        }
    }
}
