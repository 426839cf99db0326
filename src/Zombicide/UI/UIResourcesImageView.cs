/*
 * View that sets its Image's sprite from a bundle sprite whose path the subclass supplies. At
 * Start the Image comes from the serialized field or from the same GameObject, with a warning if
 * neither exists. Replacing the Image refreshes the view once it has started and is active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIResourcesImageView<T> : UIAssetView<T, Sprite>
    {
        [SerializeField]
        private Image uiImage;

        public Image UIImage
        {
            get
            {
                return this.uiImage;
            }
            set
            {
                if (value == this.uiImage)
                {
                    return;
                }

                this.uiImage = value;

                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }


        /// <summary>
        /// A null or empty path clears the sprite, because LoadImage then returns null.
        /// </summary>
        public override void Refresh()
        {
            if (this.UIImage != null)
            {
                this.UIImage.sprite = LoadImage();
            }
        }

        protected override void Start()
        {
            if (this.uiImage == null)
            {
                this.uiImage = this.GetComponent<Image>();
            }

            if (this.uiImage == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiImage"), this);
            }

            base.Start();
        }

        protected UIResourcesImageView()
        {
        }
    }
}
