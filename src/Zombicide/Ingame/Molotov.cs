/*
 * Animates a thrown bottle from its current position to a target. It detaches after a short
 * wind-up, flies along curve-shaped position and scale paths, then shows the explosion and shakes
 * the camera. After that it calls the caller's callback, hides the bottle and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public class Molotov : MonoBehaviour
	{
		[SerializeField] private GameObject explosion;
		[SerializeField] private GameObject bottleObject;
		[SerializeField] private AnimationCurve positionCurve;
		[SerializeField] private AnimationCurve scaleCurve;

		Action callback;
		float flySpeed = 15;
		public void ThrowMolotov(Vector2 destination, Action onThrowEnd)
		{
			callback = onThrowEnd;
			StartCoroutine(ThrowCorutine(destination));
		}

		IEnumerator ThrowCorutine(Vector2 destination)
		{
			yield return new WaitForSeconds(.8f);
			// The object is detached so that the world-space lerp is not shifted by the parent
			// moving.
			transform.SetParent(null);
			Vector3 maxScale = new Vector3(2, 2, 1);

			Vector3 startScale = transform.localScale;
			Vector2 startPos = transform.position;

			// Flight time is distance divided by speed, so a 30-unit throw takes 2 seconds. The
			// last frame's lerp value can fall short of 1, so the bottle may stop just before the
			// destination.
			float time = Vector2.Distance(destination, startPos) / flySpeed;
			float timer = 0;
			while (timer < time)
			{
				transform.position = Vector3.Lerp(startPos, destination, positionCurve.Evaluate(timer / time));
				transform.localScale = Vector3.Lerp(startScale, maxScale, scaleCurve.Evaluate(timer / time));
				timer += Time.deltaTime;
				yield return null;
			}

			explosion.SetActive(true);

			CameraMover.Instance.ShakeCamera();

			yield return new WaitForSeconds(.8f);

			// The callback runs 0.8 s after the explosion appears, and the object is destroyed
			// about 1 s later.
			callback();
			bottleObject.SetActive(false);

			yield return new WaitForSeconds(1f);

			Destroy(gameObject);
		}
	}
}
