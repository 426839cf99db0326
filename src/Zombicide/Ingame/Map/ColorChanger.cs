/*
 * Tints sprite renderers with one color and remembers that color; with no renderers assigned it
 * tints every SpriteRenderer under this object, inactive ones included.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class ColorChanger : MonoBehaviour
	{
		[SerializeField] private SpriteRenderer[] _renderers;

		public Color CurrentColor { get; private set; }

		public void ChangeColor(Color color)
		{
			CurrentColor = color;
			var renderers = _renderers != null && _renderers.Length > 0 ? _renderers : GetComponentsInChildren<SpriteRenderer>(true);
			foreach (var spriteRenderer in renderers)
			{
				if (spriteRenderer != null)
				{
					spriteRenderer.color = color;
				}
			}
		}
	}
}
