/*
 * Tracks a board character's health during a mission by reading and writing BoardHealth on the
 * level stats, the same object the level exposes to the UI. The starting health is captured at
 * construction and used as the ceiling for healing. GotHit and GotHealth change health, play
 * animations and effects, raise their events and then notify the level and character views, while
 * Kill sets health to zero with none of those events or notifications. Two game settings, read
 * once from BoardGameController, decide whether hits lower health and whether health can reach
 * zero.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.OnBoard;
using Selrolor.Zombicide.Constants;
using System;
using UnityEngine;



namespace Selrolor.Zombicide.Ingame.Characters
{
    public class BoardCharacterHealth : IBoardCharacterHealth
    {
        /// <summary>
        /// Raised after every hit on a living character, including one absorbed by the tough skill,
        /// with the hit points as passed in.
        /// </summary>
        public event Action<IBoardCharacter, int> OnGotHit;
        /// <summary>
        /// Raised only when healing adds health, with the amount actually added after capping.
        /// </summary>
        public event Action<IBoardCharacter, int> OnGotHealth;

        /// <summary>
        /// Scene objects handed to the constructor: the heal effect, the damage number prefab and
        /// the health display to show or hide.
        /// </summary>
        [Serializable]
        public class Settings
        {
            public UIAboveHeadExtraHealth ExtraHealthEffect;
            public OnBoardAttackDamageEffect DamageHealthEffect;
            public GameObject HealthDisplay;
        }

        /// <summary>
        /// Injured means alive and below the starting health; a dead character is not injured, so
        /// GotHealth never revives it.
        /// </summary>
        public bool IsInjured { get { return !IsDead && _levelStats.BoardHealth < _initialHealthPoints; } }
        public bool IsDead { get { return _levelStats.BoardHealth <= 0; } }
        public int InitialHealth { get { return _initialHealthPoints; } }
        public int BoardHealth { get { return _levelStats.BoardHealth; } }

        private BoardCharacterAnimsController _animController;
        private UIAboveHeadExtraHealth _extraHelthEffect;
        private OnBoardAttackDamageEffect _damageEffect;
        private IBoardCharacter _character;
        private BoardCharacterLevelStats _levelStats;
        private int _initialHealthPoints;
        /// <summary>
        /// 0 when fleeing is enabled and 1 otherwise, so with fleeing off a hit leaves at least 1
        /// health and IsDead never becomes true from hits.
        /// </summary>
        private int _minimumHealthPoints;
        private bool _healthEnabled;
        private GameObject _healthDisplay;
        private TextMesh _healthText;



        public BoardCharacterHealth(BoardCharacterAnimsController animController, Settings settings, IBoardCharacter character)
        {
            _animController = animController;
            _extraHelthEffect = settings.ExtraHealthEffect;
            _damageEffect = settings.DamageHealthEffect;
            _healthDisplay = settings.HealthDisplay;
            _character = character;

            // The cast expects BoardCharacterLevelStats; any other stats type gives null and the
            // next line throws.
            _levelStats = _character.Level.Stats as BoardCharacterLevelStats;
            _initialHealthPoints = _levelStats.BoardHealth;

            // Both settings are read once here, so later changes to them do not affect this
            // instance.
            _minimumHealthPoints = BoardGameController.Instance.Settings.FleeEnabled ? 0 : 1;
            _healthEnabled = BoardGameController.Instance.Settings.HealthPointsEnabled;

            _healthDisplay.SetActive(_healthEnabled);
        }

        public void GotHealth(int healthPoints)
        {
            if (IsInjured)
            {
                // Healing is capped at the missing health: starting 3, current 1 and healthPoints
                // 5 leave 2 missing, which is less than 5, so 2 is added and health returns to 3.
                var healthToAdd = (_initialHealthPoints - _levelStats.BoardHealth) >= healthPoints ? healthPoints : _initialHealthPoints - _levelStats.BoardHealth;
                (_character.Level.Stats as BoardCharacterLevelStats).BoardHealth += healthToAdd;

                _extraHelthEffect.ShowExtraHealth(healthToAdd);
                (_character.Level as BoardCharacterLevel).NotifyPropertyChanged(string.Empty);
                (_character as BoardCharacter).NotifyPropertyChanged(string.Empty);

                if (OnGotHealth != null)
                {
                    OnGotHealth(_character, healthToAdd);
                }
            }
        }

        public void GotHit(int hitPoints)
        {
            // A character at zero or below ignores hits completely, with no animation, event or
            // notification.
            if (_levelStats.BoardHealth <= 0)
                return;

            // Tough uses up one usage and absorbs the whole hit: health is untouched and the
            // wounded animation plays with false instead of true.
            if (_character.Skills.HasSkill(ConstantsSkills.Skill.tough))
            {
                _character.Skills.UseSkill(ConstantsSkills.Skill.tough);
                _animController.PlayWoundedAnimation(false, _character.StaticInfo.Gender);
            }
            else

            {
                if (_healthEnabled)
                {
                    // Example: health 2 and a hit of 3 give -1, clamped to 0 with fleeing on or 1
                    // with it off.
                    _levelStats.BoardHealth = Mathf.Clamp(_levelStats.BoardHealth - hitPoints, _minimumHealthPoints, int.MaxValue);
                }

                // When health points are disabled the value was not changed and is still above
                // zero here, so the wounded animation always plays.
                if (IsDead)
                {
                    _animController.PlayDeadAnimation(_character.StaticInfo.Gender);
                }
                else
                {
                    _animController.PlayWoundedAnimation(true, _character.StaticInfo.Gender);
                }

                if (_healthEnabled)
                {
                    // The floating number is placed at a small random offset from the character
                    // and shows the hitPoints passed in, not the amount removed after clamping.
                    var healthHpMessageGo = UnityEngine.Object.Instantiate(_damageEffect);
                    healthHpMessageGo.transform.position = new Vector3(
                        _animController.transform.position.x + UnityEngine.Random.Range(0f, 0.5f),
                        _animController.transform.position.y + UnityEngine.Random.Range(-0.8f, -1.1f),
                        _animController.transform.position.z);
                    healthHpMessageGo.Text.text = String.Format("{0}", hitPoints);
                }
            }

            // Runs for absorbed hits as well, before the views are notified.
            if (OnGotHit != null)
            {
                OnGotHit(_character, hitPoints);
            }

            (_character.Level as BoardCharacterLevel).NotifyPropertyChanged(string.Empty);
            (_character as BoardCharacter).NotifyPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Sets health straight to zero, skipping the minimum, the tough skill, the events and the
        /// view notifications.
        /// </summary>
        public void Kill()
        {
            _levelStats.BoardHealth = 0;
            _animController.PlayDeadAnimation(_character.StaticInfo.Gender);
        }
    }
}
