/*
 * View that instantiates a prefab loaded from the bundle path its subclass supplies, as a child of
 * its own transform with unit scale and zero local position. Installing new data destroys the
 * previous instance and forgets the prefab, so the next Refresh loads and instantiates again.
 * While a prefab is held, Refresh does nothing.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIResourcesPrefabView<T> : UIAssetView<T, GameObject>
    {
        private GameObject _prefab;
        private GameObject _prefabInstance;

        protected UIResourcesPrefabView()
        {
        }


        protected override void OnInstall(T value)
        {
            if (_prefabInstance != null)
            {
                Destroy(this._prefabInstance);
            }

            this._prefab = null;

            base.OnInstall(value);
        }

        public override void Refresh()
        {
            if (null == _prefab)
            {
                _prefab = LoadImage();

                if (_prefab != null)
                {
                    _prefabInstance = Object.Instantiate(_prefab, transform, false);
                    _prefabInstance.transform.localScale = Vector3.one;
                    _prefabInstance.transform.localPosition = Vector3.zero;
                }

                // Runs even when no prefab was loaded; _prefab then stays null, so the next
                // Refresh tries to load again.
                OnInstanceCreated();
            }
        }

        protected virtual void OnInstanceCreated()
        {
        }
    }
}
