/*
 * Replaces its own GameObject with a copy of a prefab placed at the same world position and
 * rotation under the same parent. It can copy this object's SpriteRenderer color onto every
 * SpriteRenderer in the copy, then destroys the original. With no prefab set, nothing happens and
 * the original stays.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Actions
{
	public class SimpleInstantiateGameAction : BasicAction
	{
		public Transform prefab;

		public bool _takeColorFromSetter;
		
		protected override void Execution()
		{
			if (null == prefab)
			{
				return;
			}

			// Passing false keeps the prefab's local values when parenting; the next two lines
			// then overwrite them with this object's world pose.
			Transform newTransform = Instantiate(prefab, transform.parent, false);
			newTransform.transform.position = transform.position;
			newTransform.transform.rotation = transform.rotation;

			// The color is copied only when this GameObject has its own SpriteRenderer; children
			// of the original are not searched.
			if (_takeColorFromSetter)
			{
				SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
				// The true argument includes inactive children, so renderers that are switched on
				// later also get the color.
				SpriteRenderer[] spriteRenderers = newTransform.GetComponentsInChildren<SpriteRenderer>(true);

				if (spriteRenderer != null && spriteRenderers != null)
				{
					foreach (SpriteRenderer foreachSpriteRenderer in spriteRenderers)
					{
						foreachSpriteRenderer.color = spriteRenderer.color;
					}
				}
			}

			// Destroy takes effect at the end of the frame, after the copy already exists, so the
			// swap appears within one frame.
			Destroy(gameObject);
		}
	}
}
