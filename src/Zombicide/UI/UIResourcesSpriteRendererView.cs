/*
 * View that sets a SpriteRenderer's sprite from a bundle sprite whose path the subclass supplies.
 * At Start the renderer comes from the serialized field or from the same GameObject, with a
 * warning if neither exists. Assigning a different renderer refreshes the view once it has started
 * and is enabled and active.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIResourcesSpriteRendererView<T> : UIAssetView<T, Sprite>
    {
        [SerializeField]
        private SpriteRenderer _spriteRenderer;

        protected UIResourcesSpriteRendererView()
        {
        }

        public SpriteRenderer Sprite
        {
            get
            {
                return this._spriteRenderer;
            }
            set
            {
                if (value == this._spriteRenderer)
                {
                    return;
                }

                this._spriteRenderer = value;

                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }

        public override void Refresh()
        {
            if (this.Sprite != null)
            {
                // A null or empty path clears the sprite, because LoadImage then returns null.
                this.Sprite.sprite = LoadImage();
            }
        }

        protected override void Start()
        {
            if (this._spriteRenderer == null)
            {
                this._spriteRenderer = this.GetComponent<SpriteRenderer>();
            }

            if (this._spriteRenderer == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("spriteRenderer"), this);
            }

            base.Start();
        }
    }
}
