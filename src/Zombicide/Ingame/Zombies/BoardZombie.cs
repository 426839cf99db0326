/*
 * Drives one zombie piece on the board. Init sets health and action points and spawns the body,
 * hit effector and info display. Each turn action (attack, move, idle, barricade attack) spends
 * one action point through DiscardAction, plays timed animation in a coroutine and ends by
 * invoking the caller's callback, which is how callers chain zombie actions. GotHit passes lethal
 * damage to KillZombie, which reports the kill, plays death effects, leaves its zone, raises
 * OnZombieKilled and destroys the object. A moving zombie is removed from its zone before walking
 * and added to the destination only on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.BoardActors;
using System;
using DG.Tweening;
using System.Linq;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.BoardTokens;

namespace Selrolor.Zombicide.Ingame.Zombies
{
    public class BoardZombie : BoardActor
    {
        public override ActorType ActorType { get { return ActorType.ZOMBIE; } }
        public enum MoveType
        {
            BY_VIEW,
            BY_NOISE
        }

        [Header("Zombie setup")]
        [SerializeField] private ZombieSpecies _zombieSpecies;
        [SerializeField] private ZombieType _zombieType;
        [SerializeField] private string _bodyBundle;
        [SerializeField] private float _movementSpeed = 5f;
        /// <summary>
        /// Action points restored by Init and RefreshOnTurnEnd; ZombieInfoDisplay also reads this
        /// value to decide how many action icons it manages.
        /// </summary>
        [SerializeField] private int _baseActions;
        [SerializeField] private int _resistance;
        [SerializeField] private int _experience;

        [Header("Project references")]
        [SerializeField] private ZombieInfoDisplay zombieInfo;
        [SerializeField] private Animator animator;
        [SerializeField] private Transform renderTransform;
        [SerializeField] private ZombieHitEffector zombieHitEffector;

        private int h_walk = Animator.StringToHash("walk");
        private int h_idle = Animator.StringToHash("idle");
        private int h_attack = Animator.StringToHash("attack");
        private int h_appear = Animator.StringToHash("appear");

        public ZombieType ZombieType => _zombieType;
        public ZombieSpecies ZombieSpecies => _zombieSpecies;
        public int HealthPoints { get; private set; }
        public int InitialActionPoints { get { return _baseActions; } }
        public int LeftActionPoints { get; private set; }
        public ZombieInfoDisplay ZombieInfoDisplay { get; private set; }

        private int initialHealth;

        private ZombieHitEffector myEffector;

        private BoardZone myZone;
        private BoardZone destZone;
        GameObject body;
        private List<BoardCharacter> charsToAttack = new List<BoardCharacter>();
        public event Action<BoardZombie> OnZombieKilled;
        public event Action<BoardZombie, BoardActor> OnAttackPerformed;
        public event Action<BoardZombie, BoardToken> OnAttackBarricadePerformed;
        public event Action<BoardZombie> OnMovePerformed;

        /// <summary>
        /// Must run once after spawning and before any action, because it creates the effector and
        /// info display that GotHit, DiscardAction and ShowAppearing use.
        /// </summary>
        public void Init(int healthPoints)
        {
            HealthPoints = healthPoints;
            initialHealth = healthPoints;
            LeftActionPoints = InitialActionPoints;

            myEffector = Instantiate(zombieHitEffector);
            myEffector.transform.SetParent(transform);
            myEffector.transform.localPosition = Vector3.zero;
            myEffector.Init(_zombieType, _zombieSpecies);

            var bodyGO = Selrolor.Zombicide.AssetBundles.AssetBundleHelpers.LoadAsset<GameObject>(_bodyBundle);
            if (bodyGO != null)
            {
                body = Instantiate(bodyGO);
                body.name = "MonsterBody";
                // Parented under the animator's transform so the animator can drive the loaded
                // body; the Rebind call below makes the animator rebuild its bindings to these new
                // children.
                body.transform.SetParent(animator.transform);
                body.transform.localScale = Vector3.one;
                body.transform.localPosition = Vector3.zero;
                var spriteRenderers = body.GetComponentsInChildren<SpriteRenderer>();
                foreach (var spriteRenderer in spriteRenderers)
                {
                    var myShaderName = spriteRenderer.material.shader.name;
                    var myShader = Shader.Find(myShaderName);
                    spriteRenderer.material.shader = myShader;
                }
            }
            else
            {
                body = null;
            }

            animator.Rebind();

            // Created last because its Init reads InitialActionPoints and its Refresh reads
            // HealthPoints, both of which are set above.
            ZombieInfoDisplay = Instantiate(zombieInfo);
            ZombieInfoDisplay.transform.SetParent(transform);
            ZombieInfoDisplay.transform.localPosition = Vector3.zero;
            ZombieInfoDisplay.Init(this);
        }

        /// <summary>
        /// Worked example: with 2 health and totalDamage 3, damage clamps to 2, so exp is twice
        /// _experience, while health drops by the full 3 to -1 and the zombie dies. Experience
        /// counts only the health actually removed.
        /// </summary>
        public void GotHit(int totalDamage, out int exp)
        {
            // A clamp whose min equals the value only caps from above, so the result is the
            // smaller of totalDamage and HealthPoints.
            var damage = Mathf.Clamp(totalDamage, totalDamage, HealthPoints);
            exp = _experience * damage;

            UI.UIManager.Instance.ActionHelpersUI.ExperienceFlyer.ShowFlyer(transform.position, exp);

            HealthPoints -= totalDamage;
            ZombieInfoDisplay.Refresh();

            if (HealthPoints <= 0)
            {
                KillZombie(totalDamage);
            }
            else
            {
                myEffector.BloodyHit(totalDamage);
            }
        }

        /// <summary>
        /// The experienceEarned value from the progress manager becomes the drop value shown by the
        /// effector. Dead detaches the blood objects from this hierarchy, so they survive the
        /// Destroy at the end.
        /// </summary>
        public void KillZombie(int damage)
        {
            int experienceEarned;
            BoardGameController.Instance.ProgressManager.OnZombieKilled(this, out experienceEarned);

            myEffector.Dead(experienceEarned, damage);

            // The zombie leaves its zone before OnZombieKilled fires, so handlers see the board
            // without it.
            GetZone().RemoveZombie(this);

            if (OnZombieKilled != null)
            {
                OnZombieKilled(this);
            }

            Destroy(gameObject);
        }


        /// <summary>
        /// The action point is spent up front, even when there is no character to hit.
        /// </summary>
        public void AttackAction(Action callback)
        {
            DiscardAction();

            myZone = GetZone();
            charsToAttack = myZone.GetZoneCharacters().Where(x => !x.Skills.HasSkill(ConstantsSkills.Skill.rotten)).ToList();

            StartCoroutine(Attack(charsToAttack, callback));
        }
        #region Attack Action methods
        IEnumerator Attack(List<BoardCharacter> charsToAttack, Action callback)
        {
            // Wait for a variable delay before attacking
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 1.0f));
            if (charsToAttack.Count <= 0)
            {
                callback();
                yield break;
            }

            BoardCharacter charToAttack = charsToAttack[UnityEngine.Random.Range(0, charsToAttack.Count)];

            LookAt(charToAttack.Positon);
            animator.SetTrigger(h_attack);

            // Wait for zombie animation to reach hurt moment
            yield return new WaitForSeconds(0.5f);
            // Checked again after the wind-up; if the list is empty at this point, the action ends
            // with no hit.
            if (charsToAttack.Count <= 0)
            {
                callback();
                yield break;
            }

            charToAttack.GotHit(1);

            if (OnAttackPerformed != null)
            {
                OnAttackPerformed(this, charToAttack);
            }

            // Wait for zombie animation to end
            yield return new WaitForSeconds(0.5f);

            callback();
        }

        #endregion

        #region Move actions methods
        /// <summary>
        /// Only a walk connection to an adjacent zone allows a real move. The same zone, a
        /// non-neighbour, or no free spot all fall back to idling, which still costs the action
        /// point.
        /// </summary>
        public void MoveAction(BoardZone destZone, Action callback)
        {
            DiscardAction();

            this.destZone = destZone;

            myZone = GetZone();
            if (myZone != destZone)
            {
                List<BoardZone> moveTargets = myZone.GetNeighborZones(BoardZone.ConnectionType.WALK);

                if (moveTargets.Contains(destZone))
                {
                    bool valid;
                    Vector2 placeForZombie = GeneralHelpers.FindPlaceInCloserHalfOfZone(destZone, this, Positon, out valid);

                    if (valid)
                    {
                        Vector3[] path;

                        // When either zone is a building, the path passes through the two
                        // connection points between the zones before the final spot; on open
                        // ground the zombie walks straight to it.
                        if (myZone.IsBuilding() || destZone.IsBuilding())
                        {
                            path = new Vector3[3];

                            Vector3 conn1;
                            Vector3 conn2;
                            GeneralHelpers.GetConnectionBetweenZones(myZone, destZone, out conn1, out conn2);

                            path[0] = conn1;
                            path[1] = conn2;
                            path[2] = placeForZombie;
                        }
                        else
                        {
                            path = new Vector3[1];
                            path[0] = placeForZombie;
                        }

                        // Removed from the old zone before the walk, while destZone.AddZombie runs
                        // only after arrival, so during the move the zombie is in neither zone.
                        myZone.RemoveZombie(this);
                        StartCoroutine(MoveZombie(path, callback));

                        return;
                    }
                }

                StartCoroutine(IdleZombie(callback));
            }
            else
            {
                StartCoroutine(IdleZombie(callback));
            }
        }

        /// <summary>
        /// Visits each path point in order; a point counts as reached once the squared distance is
        /// at most 0.01, that is, within 0.1 units.
        /// </summary>
        private IEnumerator MoveZombie(Vector3[] path, Action callback)
        {
            animator.SetTrigger(h_walk);
            for (int i = 0; i < path.Length; i++)
            {
                LookAt(path[i]);
                while (Vector3.SqrMagnitude(transform.position - path[i]) > 0.01f)
                {
                    transform.position = Vector3.MoveTowards(transform.position,
                        path[i], _movementSpeed * Time.deltaTime);

                    yield return null;
                }
            }

            if (OnMovePerformed != null)
            {
                OnMovePerformed(this);
            }
            animator.SetTrigger(h_idle);
            destZone.AddZombie(this);
            callback();
        }
        #endregion

        #region Idle Action methods
        public void IdleAction(Action callback)
        {
            DiscardAction();

            StartCoroutine(IdleZombie(callback));
        }

        private IEnumerator IdleZombie(Action callback)
        {
            yield return new WaitForSeconds(0.5f);
            callback();
        }
        #endregion

        #region AttackBarricade Action methods
        /// <summary>
        /// Unlike the other actions, the point is spent after the coroutine starts. The coroutine's
        /// first step is a wait, so the barricade hit still comes later.
        /// </summary>
        public void AttackBarricadeAction(Map.BoardBarricadeToken barricadeToAttack, Action callback)
        {
            myZone = GetZone();

            StartCoroutine(AttackBarricade(barricadeToAttack, callback));

            DiscardAction();
        }
        private IEnumerator AttackBarricade(Map.BoardBarricadeToken toAttack, Action callback)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 1.5f));
            LookAt(toAttack.Positon);
            animator.SetTrigger(h_attack);

            // Wait for zombie animation to reach hurt moment
            yield return new WaitForSeconds(1f);
            // One damage per barricade attack, after a one-second wind-up, compared with half a
            // second for characters.
            toAttack.GotHit(1);

            if (OnAttackBarricadePerformed != null)
            {
                OnAttackBarricadePerformed(this, toAttack);
            }

            // Wait for zombie animation to end
            yield return new WaitForSeconds(0.5f);

            callback();
        }
        #endregion

        #region Action helpers
        /// <summary>
        /// Rotates only the render transform around z. Atan2 gives the direction angle and 90
        /// degrees are added: a target directly to the right gives 90, one directly above gives
        /// 180. DOKill(false) stops any running turn where it is.
        /// </summary>
        public void LookAt(Vector3 target)
        {
            Vector3 diff = target - transform.position;
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg + 90.0F;

            renderTransform.DOKill(false);
            renderTransform.DORotate(new Vector3(0, 0, angle), 0.3f);
        }

        /// <summary>
        /// Also hides one action icon; the count is not checked against zero here.
        /// </summary>
        public void DiscardAction()
        {
            LeftActionPoints--;
            ZombieInfoDisplay.DiscardActionIcon();
        }

        /// <summary>
        /// Restores points only; the action icons are refreshed separately through
        /// ZombieInfoDisplay.RefreshActionIcons.
        /// </summary>
        public void RefreshOnTurnEnd()
        {
            LeftActionPoints = InitialActionPoints;
        }

        public void ShowAppearing()
        {
            // The body is turned off and back on after 0.01 seconds, while the appear trigger and
            // the info circle's appear animation start.
            body.SetActive(false);
            DOVirtual.DelayedCall(0.01f, () => body.SetActive(true));
            animator.SetTrigger(h_appear);
            ZombieInfoDisplay.ShowCircleAppearing();
        }

        #endregion
    }
}
