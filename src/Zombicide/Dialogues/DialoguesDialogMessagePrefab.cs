/*
 * Shows a dialog message's optional custom prefab and sizes the layout slot to fit it. Each
 * Refresh removes the previous instance and zeroes the preferred height, so a message without a
 * prefab takes no space. Otherwise the named asset is loaded from the asset bundles and
 * instantiated as a child, and its rect height becomes the preferred height.
 */
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Backend.Dialogues;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Dialogues
{
    [RequireComponent(typeof(LayoutElement))]
    public sealed class DialoguesDialogMessagePrefab : UIView<IBackendDialogMessage>
    {
        #region Fields

        private Transform _prefabInstance;
        private LayoutElement _layoutElement;

        #endregion

        #region MonoBehaviour

        protected override void Awake()
        {
            base.Awake();

            _layoutElement = GetComponent <LayoutElement>();
        }
        #endregion

        #region UIView<IBackendDialogMessage>
        public override void Refresh()
        {
            if (_prefabInstance != null)
            {
                // Destroy is deferred to the end of the frame, so the old instance briefly stays
                // alongside the new one.
                Destroy(_prefabInstance.gameObject);
            }

            if (_layoutElement != null)
            {
                _layoutElement.preferredHeight = 0f;
            }

            if (Data == null || string.IsNullOrEmpty(Data.MessagePrefab))
            {
                return;
            }


            Transform binding = AssetBundleHelpers.LoadAsset<Transform>(Data.MessagePrefab);
            _prefabInstance = new InstantiationSlot
            {
                prefab = binding,
                parent = transform
            }.Instantiate();


            var rectTransform = _prefabInstance.GetComponent<RectTransform>();

            // Without a RectTransform on the instance, the preferred height stays at zero.
            if (rectTransform != null && _layoutElement != null)
            {
                _layoutElement.preferredHeight = rectTransform.rect.height;
            }
        }

        #endregion
    }
}
