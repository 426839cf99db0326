/*
 * Camp spawner that is available only when the training ground building exists in backend data and
 * its level is an updatable level held in the inventory. Once started it loops a shooting routine:
 * idle for the rest time, then a random series of single short-range shots, each waiting for its
 * animation clip to finish.
 */
using System.Collections;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Buildings;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.Camp
{
    public class CampTrainingCenterAnimatedCharacter : CampAnimatedCharacter
    {
        [SerializeField] private int _minShootingSeries;
        [SerializeField] private int _maxShottingSeries;
        [SerializeField] private float _restTime;
        [SerializeField] private Sprite _weaponSprite;

        /// <summary>
        /// Set once animation starts so OnEnable can restart the loop, since Unity stops coroutines
        /// when the object is deactivated.
        /// </summary>
        private bool isAnimating;
        
        
        public override bool GetAvailability()
        {
            var backend = Singleton<BackendManager>.Instance;
            if (null == backend)
            {
                return false;
            }
            var buildingId = ConstantsBuildings.GetBuildingId(ConstantsBuildings.Building.training_ground);
            // TryGetValue leaves building null when the id is missing, which the next check treats
            // as unavailable.
            backend.Data.Buildings.TryGetValue(buildingId, out var building);
            if (building == null)
            {
                return false;
            }

            return building.Level is Backend.Types.IBackendBuildingLevelUpdatable && (building.Level as Backend.Types.IBackendBuildingLevelUpdatable).IsInInventory;
        }

        protected override void StartAnimation()
        {
            isAnimating = true;
            StartCoroutine(Animation());
        }
        
        private void OnEnable()
        {
            if (isAnimating)
            {
                StartAnimation();
            }
        }
        
        private IEnumerator Animation()
        {
            // Runs until the coroutine is stopped, for example when the object is deactivated.
            while (true)
            {
                _animationController.PlayIdleAnimation();
                yield return new WaitForSeconds(_restTime);
                // Integer Random.Range excludes the maximum, so with 2 and 5 a series has 2, 3 or
                // 4 shots.
                var shootinSeries = Random.Range(_minShootingSeries, _maxShottingSeries);
                for (var i = 0; i < shootinSeries; i++)
                {
                    var animData = new BoardCharacterAnimsController.AttackAnimData()
                    {
                        AnimType = AttackAnimType.range_single,
                        ShootType = ShootType.single, WeaponLength = WeaponLength.l_short,
                        WeaponSprite = _weaponSprite, IsOneClip = true
                    };
                    _animationController.PlayAttackAnimation(animData);
                    // Right after the attack is triggered the animator may still report the idle
                    // state; the wait then uses the length of the state it is moving to, otherwise
                    // the current state's length.
                    var idleState = _animationController.Animator.GetCurrentAnimatorStateInfo(0);
                    if (idleState.shortNameHash == _animationController.IdleStateHash)
                    {
                        yield return new WaitForSeconds(
                            _animationController.Animator.GetNextAnimatorStateInfo(0).length);
                    }
                    else
                    {
                        yield return new WaitForSeconds(
                            _animationController.Animator.GetCurrentAnimatorStateInfo(0).length);
                    }
                }
            }
        }
    }
}
