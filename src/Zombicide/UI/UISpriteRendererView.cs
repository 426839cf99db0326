/*
 * Holds the SpriteRenderer target of a view and adds no loading of its own, so setting the sprite
 * is left to subclasses or to callers through the Sprite property. At Start the renderer comes
 * from the serialized field or from the same GameObject, with a warning if it is missing. Swapping
 * the renderer refreshes the view if it has started and is active.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Used for showing sprite from Atlas or any other sprite object.
    /// Use UIResourcesSpriteRendererView for loading from Resources dir.
    /// </summary>
    public class UISpriteRendererView<T> : UIView<T>
    {
        [SerializeField]
        private SpriteRenderer _spriteRenderer;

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
