/*
 * Plays the visual and audio feedback for one zombie's hits and death. Init stores the type and
 * species and creates hidden copies of the blood and ground-blood prefabs under this object.
 * BloodyHit restarts the blood effect with a sound, and Dead shows an optional delayed drop value,
 * then detaches both blood objects so they remain in the scene after the zombie is destroyed.
 */
using System;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Zombies
{
    public class ZombieHitEffector : MonoBehaviour
    {
        private const string SOUND_HIT_ID_WALKER = "zombie_hit_walker";
        private const string SOUND_HIT_ID_RUNNER = "zombie_hit_runner";
        private const string SOUND_HIT_ID_FATTY = "zombie_hit_fatty";
        private const string SOUND_HIT_ID_ABOMINATION = "zombie_hit_abomination";
        private const string SOUND_HIT_ID_TOXIC = "zombie_hit_toxic";
        /// <summary>
        /// Seconds before the drop effect appears after death.
        /// </summary>
        private const float DROP_DELAY = 1f;

        [SerializeField]
        private UIZombieDropEffect _dropEffect;
        [SerializeField]
        private GameObject bloodObject;
        [SerializeField]
        private GameObject _groundBlood;

        private GameObject myBlood;
        private GameObject myGroundBlood;
        private ZombieType zombieType;
        private ZombieSpecies zombieSpecies;

        public void Init(ZombieType zombieType, ZombieSpecies zombieSpecies)
        {
            this.zombieType = zombieType;
            this.zombieSpecies = zombieSpecies;
            
            // Both effects are instantiated once here and reused, so BloodyHit and Dead require
            // Init to have run first.
            AddEffect(bloodObject, ref myBlood);
            AddEffect(_groundBlood, ref myGroundBlood);
        }

        /// <summary>
        /// Adds the effect.
        /// </summary>
        /// <param name="effectToAdd">Effect to add.</param>
        private void AddEffect(GameObject effectToAdd, ref GameObject assignTo)
        {
            assignTo = Instantiate(effectToAdd);
            assignTo.transform.SetParent(transform);
            assignTo.transform.localPosition = Vector3.zero;
            // World rotation is reset, not local rotation, so the effect ignores the parent's
            // rotation at creation.
            assignTo.transform.rotation = Quaternion.identity;
            assignTo.SetActive(false);
        }

        /// <summary>
        /// The zombie blood animation on top of being hit
        /// </summary>
        /// <param name="damage">Damage.</param>
        public void BloodyHit(int damage)
        {
            MasterAudio.PlaySoundAndForget(GetSoundDeadIdForZombie());

            // Turning the object off and on again restarts its effect even if the previous hit is
            // still playing.
            myBlood.SetActive(false);
            myBlood.SetActive(true);
        }

        /// <summary>
        /// Death animation.
        /// </summary>
        /// <param name="dropValue">Drop value.</param>
        public void Dead(int dropValue, int damage)
        {
            if (dropValue > 0)
            {
                // Created unparented at the zombie's position so it outlives the zombie, and kept
                // hidden until DROP_DELAY has passed.
                var dropEffect = Instantiate(_dropEffect, transform.position, Quaternion.identity);
                dropEffect.SetValue(dropValue);
                dropEffect.gameObject.SetActive(false);
                DOVirtual.DelayedCall(DROP_DELAY, () =>
                {
                    dropEffect.gameObject.SetActive(true);
                    dropEffect.GetComponent<DOTweenAnimation>().DOPlay();
                });
            }

            MasterAudio.PlaySoundAndForget(GetSoundDeadIdForZombie());

            myBlood.transform.SetParent(null);
            myBlood.SetActive(true);
            // The blood is destroyed 3 seconds later; the ground blood is left in the scene.
            Destroy(myBlood, 3f);

            // Random size and spin vary each stain: x scale 0.5 to 1, y scale 0.7 to 1, and an
            // integer angle from 0 to 359, since the int Range excludes 360.
            myGroundBlood.transform.localScale = new Vector3(UnityEngine.Random.Range(0.5f, 1.0f),
                UnityEngine.Random.Range(0.7f, 1.0f), 1f);
            myGroundBlood.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, UnityEngine.Random.Range(0, 360)));
            myGroundBlood.transform.SetParent(null);
            myGroundBlood.SetActive(true);
        }

        private string GetSoundDeadIdForZombie()
        {
            // Toxic species takes priority over type; unlisted types fall to the walker sound, and
            // ABOMB shares the abomination sound.
            if (zombieSpecies == ZombieSpecies.TOXIC)
            {
                return SOUND_HIT_ID_TOXIC;
            }

            switch (zombieType)
            {
                case ZombieType.WALKER:
                default:
                    return SOUND_HIT_ID_WALKER;
                case ZombieType.RUNNER:
                    return SOUND_HIT_ID_RUNNER;
                case ZombieType.FATTY:
                    return SOUND_HIT_ID_FATTY;
                case ZombieType.ABOMINATION:
                case ZombieType.ABOMB:
                    return SOUND_HIT_ID_ABOMINATION;
            }
        }
    }
}
