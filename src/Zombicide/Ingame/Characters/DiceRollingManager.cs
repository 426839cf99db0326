/*
 * Runs the dice-roll step of a combat or non-combat (open) action. ShowDiceRoller wires the
 * roller's buttons, stores the callback and starts weapon selection, which immediately raises
 * OnWeaponSelected. WeaponSelected then fills in dice, accuracy and damage range and starts
 * listening for swipes. A sideways swipe spends action points (reloading first if needed),
 * computes and animates the results, and ResultShowed either offers a reroll or confirms.
 * Confirming hides the UI, unhooks handlers and passes the result array to the callback; a
 * downward swipe or the UI's cancel event cancels the whole action.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Characters.Abilities;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class DiceRollingManager
    {
        private const string SOUND_DICE_ID = "dice_roll";

        private readonly DiceRollingWeaponSelection weaponSelection;
        private BoardCharacter _character;
        private PlayerTurnActions _actionManager;
        private DiceRollerUI _rollerUI;
        private bool _combatRolling;
        /// <summary>
        /// Set once the reroll buttons are shown; later swipes then skip discarding action points,
        /// so a reroll costs no action point.
        /// </summary>
        private bool _reroling;
        private int _weaponDice;
        private float _weaponAccuracy;
        private IBoardWeapon _usedWeapon;
        /// <summary>
        /// One flag per die result, true for a success; read by ResultShowed and handed to the
        /// callback.
        /// </summary>
        private bool[] _calculatedResults;
        private ActionType _actionType;
        private System.Action<bool[]> _callback;
        private Coroutine _slideCorutine;

        public IBoardWeapon UsedWeapon
        {
            get { return _usedWeapon; }
        }

        public event System.Action<IBoardWeapon> WeaponSwithced;

        public DiceRollingManager(PlayerTurnActions actionManager)
        {
            weaponSelection = new DiceRollingWeaponSelection();
            _actionManager = actionManager;
            _rollerUI = UIManager.Instance.ActionHelpersUI.DiceRollerUI;

            // Hooked once per manager, not per roll.
            _rollerUI.OnCancelRolling += CancelDiceRolling;
        }

        public void ShowDiceRoller(IBoardWeapon usedWeapon, ActionsInfo.ActionWeaponsInfo itemInfo, ActionType actionType, System.Action<bool[]> callbackAfterResult)
        {
            _character = _actionManager.Character;
            _actionType = actionType;
            _combatRolling = actionType == ActionType.Combat;
            _reroling = false;

            // Assigned rather than added, so each call replaces the previous roll's button
            // handlers.
            _rollerUI.OnConfirmButtonClicked = ConfirmClicked;
            _rollerUI.OnRerollButtonClicked = RerollClicked;
            _callback = callbackAfterResult;

            // Shows the first action type the character would spend for one action of this kind.
            _rollerUI.DisplayDiceRoller(_character.ActionPointsInfo.ActionTypesToUse(1, actionType)[0], _combatRolling);

            _usedWeapon = usedWeapon;

            // Must be hooked before SetWeaponSelection, because that call raises OnWeaponSelected
            // with the initial weapon, and that event is what first fills the roller info.
            weaponSelection.OnWeaponSelected += WeaponSelected;
            weaponSelection.SetWeaponSelection(usedWeapon, _actionManager.Character, itemInfo, actionType);
        }

        private void SetDiceRollerInfo(IBoardWeapon usedWeapon)
        {
            _usedWeapon = usedWeapon;
            // Dice count already includes skill bonuses and dual wielding.
            _weaponDice = _usedWeapon.DicesWithSkillsAndDual(_character);
            _weaponAccuracy = _combatRolling
                ? usedWeapon.AccuracyWithSkills(_character)
                : usedWeapon.OpenAccuracyWithSkills(_character);

            if (_combatRolling)
            {
                var precision = usedWeapon?.Level?.Stats?.Precision;
                var damageWithSkills = usedWeapon.DamageWithSkills(_character);
                // Example: damage 10 with factors 0.8 and 1.5 gives min 8 and max 15; without
                // precision data both are 0.
                var minDamage = precision != null ? Mathf.RoundToInt(damageWithSkills * precision.MinRegularDamageFactor) : 0;
                var maxDamage = precision != null ? Mathf.RoundToInt(damageWithSkills * precision.MaxRegularDamageFactor) : 0;
                _rollerUI.SetDiceRollerInfo(usedWeapon, _weaponAccuracy, minDamage, maxDamage, _character.IsDualActive());
            }
            else
            {
                _rollerUI.SetDiceRollerInfo(usedWeapon, _weaponAccuracy, _character.IsDualActive());
            }

            _rollerUI.DisplayDicesToRoll(_weaponDice);
        }

        private void WeaponSelected(IBoardWeapon weapon)
        {
            _usedWeapon = weapon;
            StartSliding();
            SetDiceRollerInfo(weapon);

            // The reload prompt appears only in combat and only when the chosen weapon is not
            // ready to shoot.
            if (_combatRolling && !weapon.Reloading.IsReadyToShoot)
            {
                _rollerUI.DisplayReloadAction(_character.ActionPointsInfo.ActionTypesToUse(1, ActionType.Relload)[0], true);
            }
            else
            {
                _rollerUI.HideReloadAction();
            }

            WeaponSwithced?.Invoke(weapon);
        }

        private void StartSliding()
        {
            // Removing before adding leaves exactly one subscription, even though this runs on
            // every weapon switch and reroll.
            InputManager.OnSwipe -= SlideDetected;
            InputManager.OnSwipe += SlideDetected;
        }

        private void CleanOnEnd()
        {
            weaponSelection.OnWeaponSelected -= WeaponSelected;
            weaponSelection.Clear();
            InputManager.OnSwipe -= SlideDetected;
        }

        private void SlideDetected(SwipeDirection direction)
        {
            if (direction == SwipeDirection.Down)
            {
                // ClosingNotAllowed blocks cancelling by swipe while the UI forbids it.
                if (_rollerUI.ClosingNotAllowed) return;

                CancelDiceRolling();
            }
            else if (direction == SwipeDirection.Right || direction == SwipeDirection.Left)
            {
                // Action points are spent only on the first roll; a weapon that is not ready is
                // reloaded, and its reload point is shown, before the action's own point.
                if (!_reroling)
                {
                    if (!_usedWeapon.Reloading.IsReadyToShoot)
                    {
                        _actionManager.DisplayActionDiscard(_rollerUI.FirstActionPointHolder, ActionType.Relload);
                        _actionManager.Reload(_usedWeapon);
                    }

                    _actionManager.DisplayActionDiscard(_rollerUI.FirstActionPointHolder, _actionType);
                }

                CalculateResults(_usedWeapon);
                // Swipes stop being heard and the weapon cards freeze while the dice animate, so a
                // second roll cannot start and the weapon cannot change mid-roll.
                InputManager.OnSwipe -= SlideDetected;
                weaponSelection.DisableSelection();
                _rollerUI.StartDicesAnimation(_calculatedResults, ResultShowed);
                MasterAudio.PlaySoundAndForget(SOUND_DICE_ID);
            }
        }

        private void ResultShowed()
        {
            // Combat misses unless every die succeeds; an open roll fails only when none succeeds.
            // Example: [true,false,true] is a combat miss but an open success.
            int positiveresultsCount = _calculatedResults.Count(x => x);
            bool combatNotHit = _combatRolling && positiveresultsCount != _calculatedResults.Length;
            bool openNotHit = !_combatRolling && positiveresultsCount <= 0;
            if (combatNotHit || openNotHit)
            {
                // With plus_reroll, the result waits for the confirm or reroll button; otherwise,
                // and on any success, it confirms after one second.
                if (RerollPossible())
                {
                    DisplayRerolling();
                    return;
                }
            }

            ResultsConfirmed(1.0f);
        }

        /// <summary>
        /// Installs the skill's unlock level, skill and ability level into the reroll button
        /// holder's children so they can display it.
        /// </summary>
        private void DisplayRerolling()
        {
            _reroling = true;
            _rollerUI.DisplayRerollButtons();

            if (_character.Skills.HasSkill(ConstantsSkills.Skill.plus_reroll))
            {
                var skill = _character.Skills.GetSkillByType(ConstantsSkills.Skill.plus_reroll);
                UIContainer<UICharacterAbilityData>.InstallInChildren(_rollerUI.RerollButtonHolder, new UICharacterAbilityData { unlockLevel = (int)skill.UnlockDangerLevel });
                UIContainer<BoardSkill>.InstallInChildren(_rollerUI.RerollButtonHolder, skill);
                UIContainer<IAbilityLevel>.InstallInChildren(_rollerUI.RerollButtonHolder, skill.AbilityLevel);
            }
        }

        /// <summary>
        /// Cancels the whole action through the action manager, not just the roll.
        /// </summary>
        private void CancelDiceRolling()
        {
            _actionManager.Cancel();
            _rollerUI.HideDiceRoller();
            CleanOnEnd();
        }


        /// <summary>
        /// The delay is 1 second for automatic confirmation and 0 for the confirm button; the
        /// callback runs only after the UI is hidden and handlers are unhooked.
        /// </summary>
        private IEnumerator DelayAndConfirm(float delay)
        {
            yield return new WaitForSeconds(delay);

            _rollerUI.HideDiceRoller();
            CleanOnEnd();
            _callback.Invoke(_calculatedResults);
        }

        private void ResultsConfirmed(float delayCallback)
        {
            _actionManager.CorutinesHandler.StartCoroutine(DelayAndConfirm(delayCallback));
        }

        private void ConfirmClicked()
        {
            ResultsConfirmed(0.0f);
        }

        /// <summary>
        /// Uses the plus_reroll skill, resets the dice display and re-arms swipes; since _reroling
        /// is true, the next sideways swipe rolls again without discarding action points.
        /// </summary>
        private void RerollClicked()
        {
            _character.Skills.UseSkill(ConstantsSkills.Skill.plus_reroll);
            _rollerUI.DisplayDicesToRoll(_weaponDice);
            CalculateResults(_usedWeapon);
            StartSliding();
        }

        private bool RerollPossible()
        {
            return _character.Skills.HasSkill(ConstantsSkills.Skill.plus_reroll);
        }

        private void CalculateResults(IBoardWeapon weapon)
        {
            var provider = BoardGameController.Instance.Settings.RollResultProvider;
            // Results come from the settings' roll result provider, given the current dice count
            // and accuracy.
            _calculatedResults = provider.GetRollResult(_weaponDice, _weaponAccuracy);
        }
    }
}
