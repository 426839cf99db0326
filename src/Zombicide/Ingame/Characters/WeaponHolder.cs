using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters {
	/**
 *  Class is responsible for displaying weapon held by character
 *  depending on weapon length and shows proper particle emitted by weapon
 */
	public class WeaponHolder : MonoBehaviour {

		[SerializeField]
		private Transform constantParticle;

		[SerializeField]
		private Transform singleParticle;

		[SerializeField]
		private SpriteRenderer weaponImage;

		[SerializeField]
		private Transform shortPostion;

		[SerializeField]
		private Transform mediumPosition;

		[SerializeField]
		private Transform longPosition;

		/// <summary>
		/// Seting up the weaponHolder
		/// </summary>
		/// <param name="weapon"></param>
		/// <param name="length"></param>
		public void SetUpHolder (Sprite weapon, WeaponLength length) {
			weaponImage.sprite = weapon;

			// none turns off all weapon particles. Any other length moves them to the matching
			// position.
			if (length != WeaponLength.none) {
				SetParticleEmission (constantParticle, true);
				SetParticleEmission (singleParticle, true);
				
				Transform particlePosition;
				if (length == WeaponLength.l_short) {
					particlePosition = shortPostion;
				}
				else if (length == WeaponLength.l_medium) {
					particlePosition = mediumPosition;
				}
				else {
					// Any length other than short or medium uses the long position.
					particlePosition = longPosition;
				}
				
				// Only local positions are copied, so the markers and particle holders should
				// share a parent space.
				constantParticle.transform.localPosition = particlePosition.localPosition;
				singleParticle.transform.localPosition = particlePosition.localPosition;
			}
			else {
				SetParticleEmission (constantParticle, false);
				SetParticleEmission (singleParticle, false);
			}
		}

		/// <summary>
		/// Sets the particle emission.
		/// </summary>
		/// <param name="particleHolder">Particle holder.</param>
		/// <param name="active">If set to <c>true</c> active.</param>
		void SetParticleEmission (Transform particleHolder, bool active) {
			ParticleSystem[] particles;
			// GetComponentsInChildren also includes a system on the holder itself.
			particles = particleHolder.GetComponentsInChildren<ParticleSystem> ();

			for (int i = 0; i < particles.Length; i++) {
				particles[i].enableEmission = active;

			}
		}
	}
}
