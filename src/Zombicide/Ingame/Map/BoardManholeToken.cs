/*
 * Manhole token that registers itself with the tile under its position on Init and switches
 * between opened and closed sprites. IsOpen reports the last state set.
 */
using DG.Tweening;
using Selrolor.Zombicide.Ingame.BoardElements;
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardManholeToken : BoardToken
    {
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private Sprite opened;
        [SerializeField] private Sprite closed;

        /// <summary>
        /// Defaults to false, but the sprite is not updated until SetOpening is called.
        /// </summary>
        private bool isOpen;
		
        public void Init()
        {
            var tile = GeneralHelpers.GetTileInPosition(transform.position);

            if (tile != null)
            {
                tile.AddManholeToTile(this);
            }
        }

        public void SetOpening(bool open)
        {
            isOpen = open;
            spriteRenderer.sprite = isOpen ? opened : closed;
        }

        public bool IsOpen()
        {
            return  isOpen;
        }
	}
}
