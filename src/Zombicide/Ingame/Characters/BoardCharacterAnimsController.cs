/*
 * Drives a survivor's Animator, weapon sprites, effects and MasterAudio sounds. An attack starts
 * with StartAttackAnimation, which builds AttackAnimData from the weapon and sets the
 * performe_attack bool, and then PlayAttackAnimation, which picks a clip trigger from the
 * animation type, shoot type, dual and one-clip flags, dresses the weapon holders and fires two
 * triggers. The chosen sound id is stored and plays only when PlayAttackSound is called. The two
 * Attack…Performed methods re-raise their events for listeners, and EndAttackAnimation clears the
 * bool. LookAt turns the model toward a board point.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class BoardCharacterAnimsController : MonoBehaviour
    {
        const string SOUND_HIT_MALE_ID = "character_male_hit";
        const string SOUND_HIT_FEMALE_ID = "character_female_hit";

        const string SOUND_DEAD_MALE_ID = "character_male_heavily_injured";
        const string SOUND_DEAD_FEMALE_ID = "character_female_heavily_injured";

        const string SOUND_WEAPON_ATTACK_GUNBLADE_AS_MELEE_ID = "weapon_attack_knife";

        /// <summary>
        /// On a critical hit this is appended to the weapon sound id, so a different sound id is
        /// played.
        /// </summary>
        const string CRITICAL_HIT_SOUND_SUFFIX = "_critical";

        /// <summary>
        /// Everything PlayAttackAnimation needs to pick a clip and set up the holders; IsOneClip
        /// chooses the plain clip over its *_start variant.
        /// </summary>
        public struct AttackAnimData
        {
            public AttackAnimType AnimType;
            public ShootType ShootType;
            public WeaponLength WeaponLength;
            public string SoundId;
            public Sprite WeaponSprite;
            public bool IsDual;
            public bool IsGunbladeAsMelee;
            public bool IsOneClip;
            public bool IsCritical;
        }

        #region Editor assignments
        [SerializeField]
        Animator myAnimator;
        [SerializeField]
        Transform myTransform;
        [SerializeField]
        Transform deadEffect;
        [SerializeField]
        Molotov molotovObject;
        [SerializeField]
        Transform throwObjectsHolder;

        [Header("Weapon holders")]
        [SerializeField]
        WeaponHolder rangeHolder_L;
        [SerializeField]
        WeaponHolder rangeHolder_R;
        [SerializeField]
        SpriteRenderer meleeHolder_L;
        [SerializeField]
        SpriteRenderer meleeHolder_R;

        [SerializeField]
        Transform bloodEffect;
        #endregion

        /// <summary>
        /// Exposed through IdleStateHash; the hashes below are computed once and passed to SetBool
        /// and SetTrigger in place of strings.
        /// </summary>
        readonly int h_idleState = Animator.StringToHash("IDLE");

        /// <summary>
        /// Each hashed string must match the Animator parameter name exactly as written, so
        /// renaming one only here breaks that trigger.
        /// </summary>
        readonly int h_wounded = Animator.StringToHash("wounded");
        readonly int h_search = Animator.StringToHash("search");
        readonly int h_idle = Animator.StringToHash("idle");
        readonly int h_walk = Animator.StringToHash("walk");

        readonly int h_attack_sequence = Animator.StringToHash("attack_sequence"); 
        readonly int h_attack_seperated = Animator.StringToHash("attack_seperated"); 

        readonly int h_range_single_const = Animator.StringToHash("range_single_const");
        readonly int h_range_single_const_start = Animator.StringToHash("range_single_const_start");
        readonly int h_range_dual_const = Animator.StringToHash("range_dual_const");
        readonly int h_range_dual_const_start = Animator.StringToHash("range_dual_const_start");

        readonly int h_range_single_sing = Animator.StringToHash("range_single_sing");
        readonly int h_range_single_sing_start = Animator.StringToHash("range_single_sing_start");
        readonly int h_range_dual_sing = Animator.StringToHash("range_dual_sing");
        readonly int h_range_dual_sing_start = Animator.StringToHash("range_dual_sing_start");
 
        readonly int h_melee_single = Animator.StringToHash("melee_single");
        readonly int h_melee_single_start = Animator.StringToHash("melee_single_start");
        readonly int h_mele_single_const_start = Animator.StringToHash("melee_signle_const_start");
        readonly int h_melee_dual = Animator.StringToHash("melee_dual");
        readonly int h_melee_dual_start = Animator.StringToHash("melee_dual_start");
        readonly int h_melee_dual_const_start = Animator.StringToHash("melee_dual_const_start");

        readonly int h_molotov = Animator.StringToHash("molotov");

        readonly int h_performe_attack = Animator.StringToHash("performe_attack");

        public int IdleStateHash {
            get {
                return h_idleState;
            }
        }

        public Animator Animator {
            get {
                return myAnimator;
            }
        }

        /// <summary>
        /// _hashToPlay holds the clip trigger chosen by the last PlayAttackAnimation; _hashToSound
        /// holds a sound id string kept for a later PlayAttackSound.
        /// </summary>
        int _hashToPlay;
        string _hashToSound;

        public event Action OnAttackStartAnimationPerformed;
        public event Action OnAttackAnimationPerformed;

        public void StartAttackAnimation(IBoardWeapon usedWeapon, bool dual, bool gunbladeAsMelee, bool critical)
        {

            AttackAnimData animData = DefineAnimData(usedWeapon, dual, gunbladeAsMelee);
            // Starting an attack this way always uses the separated *_start clips and passes the
            // critical flag through; calling PlayAttackAnimation directly with IsOneClip true
            // selects the sequence clips instead.
            animData.IsOneClip = false;
            animData.IsCritical = critical;

            if (myAnimator != null)
            {
                // The bool stays true until EndAttackAnimation clears it.
                myAnimator.SetBool(h_performe_attack, true);
            }

            PlayAttackAnimation(animData);
        }

        public void EndAttackAnimation()
        {
            if (myAnimator != null)
            {
                myAnimator.SetBool(h_performe_attack, false);
            }
        }

        public void PlayAttackAnimation(AttackAnimData animData)
        {
            _hashToSound = animData.SoundId;

            // Example: weapon_attack_knife becomes weapon_attack_knife_critical.
            if(animData.IsCritical)
            {
                _hashToSound += CRITICAL_HIT_SOUND_SUFFIX;
            }

            // Example: range_single with ShootType.single, IsDual true and IsOneClip false selects
            // range_dual_sing_start. An AnimType outside these four cases, or range_single with a
            // shoot type other than constant or single, leaves _hashToPlay at its previous value.
            switch (animData.AnimType)
            {
                case AttackAnimType.melee_single:

                    if (animData.ShootType == ShootType.constant)
                    {
                        _hashToPlay = animData.IsDual ? (animData.IsOneClip ? h_melee_dual : h_melee_dual_const_start) : (animData.IsOneClip ? h_melee_single : h_mele_single_const_start);
                    }
                    else
                    {
                        _hashToPlay = animData.IsDual ? (animData.IsOneClip ? h_melee_dual : h_melee_dual_start) : (animData.IsOneClip ? h_melee_single : h_melee_single_start);
                    }
                    // Both melee holders get the same sprite whether the attack is dual or not.
                    Sprite sprite = animData.WeaponSprite;
                    meleeHolder_L.sprite = sprite;
                    meleeHolder_R.sprite = sprite;

                    break;
                case AttackAnimType.melee_dual:
                    // melee_dual ignores ShootType and always uses the dual melee clips.
                    _hashToPlay = animData.IsOneClip ? h_melee_dual : h_melee_dual_start;
                    Sprite spriteR = animData.WeaponSprite;
                    meleeHolder_L.sprite =  spriteR;
                    meleeHolder_R.sprite = spriteR;

                    break;
                case AttackAnimType.range_single:
                    if (animData.ShootType == ShootType.constant)
                    {
                        _hashToPlay = animData.IsDual ? (animData.IsOneClip ? h_range_dual_const : h_range_dual_const_start) : (animData.IsOneClip ? h_range_single_const : h_range_single_const_start);
                    }
                    else if (animData.ShootType == ShootType.single)
                    {
                        _hashToPlay = animData.IsDual ? (animData.IsOneClip ? h_range_dual_sing : h_range_dual_sing_start) : (animData.IsOneClip ? h_range_single_sing : h_range_single_sing_start);
                    }
                    // Both range holders get the weapon sprite and length, also for a single
                    // attack.
                    rangeHolder_L.SetUpHolder(animData.WeaponSprite, animData.WeaponLength);
                    rangeHolder_R.SetUpHolder(animData.WeaponSprite, animData.WeaponLength);

                    break;
                case AttackAnimType.range_dual:
                    // range_dual always uses dual clips; any shoot type other than constant falls
                    // to the single-shot clips.
                    _hashToPlay = animData.ShootType == ShootType.constant ? (animData.IsOneClip ? h_range_dual_const : h_range_dual_const_start) : (animData.IsOneClip ? h_range_dual_sing : h_range_dual_sing_start);
                    rangeHolder_L.SetUpHolder(animData.WeaponSprite, animData.WeaponLength);
                    rangeHolder_R.SetUpHolder(animData.WeaponSprite, animData.WeaponLength);
                    break;
                }

            if (myAnimator != null)
            {
                // The mode trigger, sequence for one clip and separated otherwise, is set before
                // the clip trigger. Without an Animator both are skipped, but the holders above
                // have already been set.
                myAnimator.SetTrigger(animData.IsOneClip ? h_attack_sequence : h_attack_seperated);
                myAnimator.SetTrigger(_hashToPlay);
            }
        }

        public void LookAt(Vector2 position)
        {
            Vector2 dir = position - (Vector2)transform.position;
            // Atan2 measures from the +X axis and 90 degrees is added; for example, a target
            // straight to the right (dir 1,0) gives a rotation of 90 degrees around Z.
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90;
            myTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

        public void PlayIdleAnimation()
        {
            if (myAnimator != null)
            {
                myAnimator.SetTrigger(h_idle);
            }
        }

        public void PlayWalkAnimation()
        {
            if (myAnimator != null)
            {
                myAnimator.SetTrigger(h_walk);
            }
        }
        public void PlayWoundedAnimation(bool showBlood, Gender gender)
        {
            // Blood is switched on or off on every hit; unlike the other trigger methods, this one
            // does not check myAnimator for null.
            bloodEffect.gameObject.SetActive(showBlood);
            myAnimator.SetTrigger(h_wounded);
            MasterAudio.PlaySoundAndForget(gender == Gender.male ? SOUND_HIT_MALE_ID : SOUND_HIT_FEMALE_ID);
        }

        public void PlayDeadAnimation(Gender gender)
        {
            // Spawns a copy of deadEffect at the model's position and sets its local scale to
            // zero; the local name shadows the component's transform.
            Transform transform = Instantiate(deadEffect);
            transform.transform.position = myTransform.position;
            transform.localScale = Vector3.zero;
            MasterAudio.PlaySoundAndForget(gender == Gender.male ? SOUND_DEAD_MALE_ID : SOUND_DEAD_FEMALE_ID);
        }

        public void PlaySearchAnimation()
        {
            myAnimator.SetTrigger(h_search);
        }

        public void PlayAttackSound()
        {
            // Nothing plays until an attack has stored a non-empty sound id.
            if(!string.IsNullOrEmpty(_hashToSound))
            {
                MasterAudio.PlaySoundAndForget(_hashToSound);
            }
        }

        /// <summary>
        /// Re-raises the start event; nothing happens when no listener is attached.
        /// </summary>
        public void AttackStartAnimationPerformed()
        {
            if(OnAttackStartAnimationPerformed != null)
            {
                OnAttackStartAnimationPerformed();
            }
        }

        public void AttackAnimationPerformed()
        {
            if (OnAttackAnimationPerformed != null)
            {
                OnAttackAnimationPerformed();
            }
        }

        /// <summary>
        /// Using the gunblade as melee maps range_dual to melee_dual and every other type to
        /// melee_single, and uses the knife sound; otherwise the type and sound come from the
        /// weapon. The sprite is TopViewImage only when StaticInfo is a BoardWeaponStaticInfo, and
        /// null otherwise.
        /// </summary>
        AttackAnimData DefineAnimData(IBoardWeapon usedWeapon, bool dual, bool gunbladeAsMelee)
        {
            AttackAnimData animData = new AttackAnimData()
            {
                AnimType = gunbladeAsMelee ? (usedWeapon.AnimationInfo.AnimType == AttackAnimType.range_dual ? 
                    AttackAnimType.melee_dual : AttackAnimType.melee_single) : usedWeapon.AnimationInfo.AnimType,
                ShootType = usedWeapon.AnimationInfo.ShootType,
                WeaponLength = usedWeapon.AnimationInfo.WeaponLength,
                SoundId = gunbladeAsMelee ? SOUND_WEAPON_ATTACK_GUNBLADE_AS_MELEE_ID : usedWeapon.AnimationInfo.Sound,
                WeaponSprite = usedWeapon.StaticInfo is BoardWeaponStaticInfo ? (usedWeapon.StaticInfo as BoardWeaponStaticInfo).TopViewImage : null,
                IsDual = dual,
                IsGunbladeAsMelee = gunbladeAsMelee
            };

            return animData;
        }

    }
}
