/*
 * Runs one combat action. PerformeAction picks a weapon and opens the dice roller,
 * RollResultConfirmed turns the successful dice into a queue of damage values, and the ResolveHits
 * coroutine spends that queue on the target zone before reporting the earned experience to
 * ActionFinished. While the roller is open, WeaponSwitched follows the player's weapon changes;
 * that subscription is dropped on confirm or on CancelAttack. _hits is the shared state: it is
 * filled in roll order and consumed from the front, one entry per blow. CancelAttack stops the
 * coroutine and despawns the target markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.BoardActors;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public class AttackAction : IBoardGameAction
	{
		/// <summary>
		/// Delays in seconds, waited with WaitForSeconds in ResolveHits.
		/// </summary>
		[Serializable]
		public class Settings
		{
			public float delayBeforeHits = 0.5f;
			public float delayBetweenHits = 0.3f;
			public float delayAfterAttack = 0.5f;
		}

		private readonly PlayerTurnActions _actionManager;
		private readonly Settings _settings;
		private readonly DiceRollingManager _diceRollingManager;
		private readonly List<int> _hits = new List<int>();
		private readonly List<OnBoardAttackTarget> _targets = new List<OnBoardAttackTarget>();

		private AttackWaringChecker _warningChecker;
		private OnBoardAttackTarget.Pool _targetsPool;
		private BoardCharacter _character;
		private BoardZone _playerZone;
		private IBoardWeapon _weapon;
		private ActionsInfo.ActionWeaponsInfo _itemInfo;
		private BoardZombie _chosenTarget;
		private Coroutine _hitsCoroutine;
		private int _experience;

		public AttackAction(PlayerTurnActions actionManager, Settings settings)
		{
			_actionManager = actionManager;
			// A null settings falls back to the default delays.
			_settings = settings ?? new Settings();
			_diceRollingManager = actionManager.DiceRollingManager;
		}

		#region Properties

		public BoardZone TargetZone { get; private set; }

		public bool LastAttackCritical { get; private set; }

		#endregion

		public void PerformeAction(OnBoardAction boardAction)
		{
			_character = _actionManager.Character;
			_playerZone = _character.GetZone();
			TargetZone = boardAction.AssignedElement as BoardZone;
			_experience = 0;
			_hits.Clear();

			var infos = TargetZone.zoneActionManager.actionsInfo.GetActionInfos(ActionType.Combat);
			// With no combat info for the zone, both hands are allowed.
			_itemInfo = infos.Count > 0 ? infos[0].WeaponsInfo : new ActionsInfo.ActionWeaponsInfo { FirstWeaponPossible = true, SecondWeaponPossible = true };
			_weapon = ChooseWeapon();
			_actionManager.Weapon = _weapon;

			WarningChecker.Init(TargetZone == _playerZone, TargetZone);
			WarningChecker.CheckWarning(_character, _weapon);

			_actionManager.AnimationController.LookAt(TargetZone.Positon);
			_actionManager.ActionsEvents.OnAttackTargetingStarted(new List<BoardZombie>(TargetZone.GetZoneZombies()));

			UIManager.Instance.UIHideManager.Hide();
			// Removing before adding keeps a single subscription when the action is performed
			// again without a confirm or cancel.
			_diceRollingManager.WeaponSwithced -= WeaponSwitched;
			_diceRollingManager.WeaponSwithced += WeaponSwitched;
			_diceRollingManager.ShowDiceRoller(_weapon, _itemInfo, ActionType.Combat, RollResultConfirmed);
		}

		// The dice roller was closed before throwing
		public void CancelAttack()
		{
			_diceRollingManager.WeaponSwithced -= WeaponSwitched;
			if (_hitsCoroutine != null)
			{
				_actionManager.CorutinesHandler.StopCoroutine(_hitsCoroutine);
				_hitsCoroutine = null;
			}
			ClearTargets();
			_hits.Clear();
			WarningChecker.HideWarning();
			UIManager.Instance.ActionHelpersUI.UIZombieSelector.Hide();
			UIManager.Instance.UIHideManager.Show();
		}

		#region Weapon

		private AttackWaringChecker WarningChecker
		{
			get { return _warningChecker ?? (_warningChecker = new AttackWaringChecker()); }
		}

		/// <summary>
		/// Keeps the current weapon while it is still in an allowed hand, else takes the left
		/// weapon if the first hand is allowed, else the right one. With an empty right hand the
		/// left is returned even when the first hand is not allowed.
		/// </summary>
		private IBoardWeapon ChooseWeapon()
		{
			var left = _character.Hands.LeftHandWeapon as IBoardWeapon;
			var right = _character.Hands.RightHandWeapon as IBoardWeapon;
			var current = _actionManager.Weapon;
			if (current != null && ((current == left && _itemInfo.FirstWeaponPossible) || (current == right && _itemInfo.SecondWeaponPossible)))
			{
				return current;
			}
			if (_itemInfo.FirstWeaponPossible && left != null)
			{
				return left;
			}
			return right ?? left;
		}

		private void WeaponSwitched(IBoardWeapon weapon)
		{
			_weapon = weapon;
			_actionManager.Weapon = weapon;
			WarningChecker.CheckWarning(_character, weapon);
		}

		private void ShootWeapons(bool dual)
		{
			_weapon.Reloading.Shoot();
			if (!dual)
			{
				return;
			}
			// In a dual attack the other hand's weapon fires too; an empty hand, or the same
			// weapon in both hands, is skipped.
			foreach (var other in new[] { _character.Hands.LeftHandWeapon as IBoardWeapon, _character.Hands.RightHandWeapon as IBoardWeapon })
			{
				if (other != null && other != _weapon)
				{
					other.Reloading.Shoot();
				}
			}
		}

		#endregion

		#region Hits

		private void RollResultConfirmed(bool[] results)
		{
			_diceRollingManager.WeaponSwithced -= WeaponSwitched;
			// The roller may report the weapon used; otherwise the last chosen one stays.
			_weapon = _diceRollingManager.UsedWeapon ?? _weapon;

			bool dual = _character.IsDualActive();
			_actionManager.DiscardAction(ActionType.Combat);
			ShootWeapons(dual);

			var stats = _weapon.Level.Stats;
			if (stats.AttackNoise)
			{
				_actionManager.MakeNoiseInZone(_playerZone);
			}

			LastAttackCritical = false;
			// One damage value per true die: [true, false, true] queues two.
			int hitsCount = results.Count(x => x);
			for (int i = 0; i < hitsCount; i++)
			{
				bool critical;
				_hits.Add(HitDamage(out critical));
				// One critical die marks the whole attack critical for the animation.
				LastAttackCritical |= critical;
			}

			bool gunbladeAsMelee = stats.Gunblade && TargetZone == _playerZone;
			_actionManager.AnimationController.StartAttackAnimation(_weapon, dual, gunbladeAsMelee, LastAttackCritical);
			_hitsCoroutine = _actionManager.CorutinesHandler.StartCoroutine(ResolveHits());
		}

		/// <summary>
		/// A critical swaps the weapon's base Damage for its Critical value but keeps skill
		/// bonuses: Critical 4, Damage 2 and skill damage 3 give 5. Otherwise the damage is scaled
		/// by the rolled factor, where 0 or less counts as 1: 3 × 0.5 rounds to 2. Every path
		/// returns at least 1.
		/// </summary>
		private int HitDamage(out bool critical)
		{
			critical = false;
			int damage = _weapon.DamageWithSkills(_character);
			var precision = _weapon.Level.Stats.Precision;
			if (precision == null)
			{
				return Mathf.Max(1, damage);
			}
			var probability = precision.GetProbability(UnityEngine.Random.value);
			if (probability.DamageType == IWeaponLevelPrecisionDamageType.Critical)
			{
				critical = true;
				return Mathf.Max(1, _weapon.Level.Stats.Critical + damage - _weapon.Level.Stats.Damage);
			}
			float factor = probability.DamageFactor > 0f ? probability.DamageFactor : 1f;
			return Mathf.Max(1, Mathf.RoundToInt(damage * factor));
		}

		private IEnumerator ResolveHits()
		{
			yield return new WaitForSeconds(_settings.delayBeforeHits);
			_actionManager.AnimationController.EndAttackAnimation();

			// Friendly fire comes first. Survivors in the zone, in random order, each take 1
			// damage and use up one queued hit, whatever its value; once the queue is empty the
			// rest are spared.
			if (IsFriendlyFirePossible())
			{
				foreach (var survivor in FriendlyFireTargets())
				{
					if (_hits.Count == 0)
					{
						break;
					}
					_hits.RemoveAt(0);
					survivor.GotHit(1);
					yield return new WaitForSeconds(_settings.delayBetweenHits);
				}
			}

			var selector = UIManager.Instance.ActionHelpersUI.UIZombieSelector;
			while (_hits.Count > 0)
			{
				// Living zombies are read again for every hit, since the previous hit may have
				// killed one.
				var zombies = TargetZone.GetZoneZombies().Where(x => x != null && x.HealthPoints > 0).ToList();
				if (zombies.Count == 0)
				{
					break;
				}

				BoardZombie target = zombies[0];
				// A lone zombie is hit without asking. With several, the coroutine polls each
				// frame until a click, or the fallback in ShowTargets, sets _chosenTarget.
				if (zombies.Count > 1)
				{
					selector.Show(_hits.Count);
					_chosenTarget = null;
					ShowTargets(zombies);
					while (_chosenTarget == null)
					{
						yield return null;
					}
					target = _chosenTarget;
					yield return new WaitForSeconds(OnBoardAttackTarget.CLICKED_ANIMATION_DURATION);
					ClearTargets();
				}

				int damage = _hits[0];
				_hits.RemoveAt(0);
				int exp;
				target.GotHit(damage, out exp);
				_experience += exp;
				yield return new WaitForSeconds(_settings.delayBetweenHits);
			}

			// Hits left over when no zombie remains are dropped.
			_hits.Clear();
			selector.Hide();
			WarningChecker.HideWarning();
			UIManager.Instance.UIHideManager.Show();
			yield return new WaitForSeconds(_settings.delayAfterAttack);
			// Cleared before ActionFinished, so a later CancelAttack does not stop a finished
			// coroutine.
			_hitsCoroutine = null;
			_actionManager.ActionFinished(_experience);
		}

		/// <summary>
		/// Ranged attacks risk friendly fire unless the attacker has steady_hand.
		/// </summary>
		private bool IsFriendlyFirePossible()
		{
			return WeaponWithSkillsHelper.IsWeaponRange(_weapon, _character, TargetZone == _playerZone)
				&& !_character.Skills.HasSkill(ConstantsSkills.Skill.steady_hand);
		}

		/// <summary>
		/// Excludes the attacker, dead survivors and survivors with low_profile.
		/// </summary>
		private List<BoardCharacter> FriendlyFireTargets()
		{
			return TargetZone.GetZoneCharacters()
				.Where(x => x != _character && !x.Health.IsDead && !x.Skills.HasSkill(ConstantsSkills.Skill.low_profile))
				.OrderBy(x => UnityEngine.Random.value)
				.ToList();
		}

		#endregion

		#region Targets

		/// <summary>
		/// Resolved lazily from the board controller's container; while unavailable it stays null
		/// and is tried again on the next access.
		/// </summary>
		private OnBoardAttackTarget.Pool TargetsPool
		{
			get
			{
				if (_targetsPool == null && BoardGameController.Instance != null)
				{
					var container = ZenjectLocator.GetContainer(BoardGameController.Instance);
					_targetsPool = container != null ? container.TryResolve<OnBoardAttackTarget.Pool>() : null;
				}
				return _targetsPool;
			}
		}

		private void ShowTargets(List<BoardZombie> zombies)
		{
			ClearTargets();
			var pool = TargetsPool;
			if (pool == null)
			{
				// Without a pool no markers can be shown, so the zombie with the fewest health
				// points is chosen at once.
				_chosenTarget = zombies.OrderBy(x => x.HealthPoints).First();
				return;
			}
			var goal = BoardGameController.Instance.MissionManager.CurrentGoal;
			foreach (var zombie in zombies)
			{
				var target = pool.Spawn(zombie);
				if (GeneralHelpers.IsZombieMissionGoalRelated(goal, zombie))
				{
					target.SetGoalReleated();
				}
				target.OnTargetClicked += TargetClicked;
				_targets.Add(target);
			}
		}

		private void TargetClicked(OnBoardAttackTarget target)
		{
			// Only the first click counts, until ResolveHits resets the choice.
			if (_chosenTarget == null)
			{
				_chosenTarget = target.TargetActor as BoardZombie;
			}
		}

		private void ClearTargets()
		{
			foreach (var target in _targets)
			{
				target.OnTargetClicked -= TargetClicked;
				if (TargetsPool != null)
				{
					TargetsPool.Despawn(target);
				}
			}
			_targets.Clear();
		}

		#endregion
	}
}
