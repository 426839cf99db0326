/*
 * Works out which actions each board zone offers the selected character and writes them into every
 * zone's ActionsInfo. SetUpActionsInfo first wipes all zones, caches the character and its zone in
 * fields, and then runs one step per action kind. The move, noise, combat and door steps run only
 * when the game settings allow them, while the search, collect, rescue and medic steps always run.
 * Each step checks cost and zone conditions, then adds an ActionInfo to the target zone, which for
 * most kinds is the character's own zone.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.BoardElements;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Ingame.Map;
using UDebug = UnityEngine.Debug;

namespace Selrolor.Zombicide.Ingame
{
	public class ActionsInfoSetuper
	{
		private BoardCharacter _character;
		private BoardZone _playerZone;
		private SurvivorPathFinder _pathFinder;
		private SurvivorAttackChecker _attackChecker;
		private readonly IBoardGameSettings _settings;

		public ActionsInfoSetuper(IBoardGameSettings settings)
		{
			_pathFinder = new SurvivorPathFinder();
			_attackChecker = new SurvivorAttackChecker();
			_settings = settings;
		}

		public void SetUpActionsInfo(BoardCharacter character)
		{
			// Clearing happens before the null check, so passing null leaves every zone with no
			// actions and not accessible.
			ClearActionsInfo();

			if (null == character) return;

			_character = character;
			// The later steps read these two fields, so they must be set before any of them runs.
			_playerZone = character.GetZone();

			if (_settings.MoveAllowed)
			{
				SetMoveInfo();
			}

			if (_settings.MakeNoiseAllowed)
			{
				SetMakeNoiseInfo();
			}

			if (_settings.CombatAllowed)
			{
				SetAttackInfo();
			}

			if (_settings.OpenDoorAllowed)
			{
				SetOpenDoorInfo();
			}

			SetSearchInfo();
			SetCollectInfo();
			SetRescueSurvivorInfo();
			SetMedicInfo();
		}

		/// <summary>
		/// Goes over all map zones, not just those near the character, so no zone keeps actions
		/// from an earlier selection.
		/// </summary>
		private void ClearActionsInfo()
		{
			var zones = BoardGameController.Instance.BoardInfoHolder.AllMapZones;
			var zonesCount = zones.Count;

			for (var i = 0; i < zonesCount; ++i)
			{
				zones[i].zoneActionManager.actionsInfo.ClearInfo();
				zones[i].IsAccesable = false;
			}
		}

		/// <summary>
		/// Marks each zone the path finder reports as visitable. It then offers a move to each
		/// other zone whose path cost fits the most move points the character can spend and that
		/// has a free spot. For example, with at most 2 move points a node of cost 3 is still
		/// marked accessible but gets no move action.
		/// </summary>
		private void SetMoveInfo()
		{
			var maxMovePoints = _character.ActionPointsInfo.MaxCostOfAction(ActionType.Move);
			var possibleMoveNodes = _pathFinder.GetAllMoveNodes(_character);
			var nodesLength = possibleMoveNodes.Length;

			for (int i = 0; i < nodesLength; ++i) //On all nodes
			{
				//Set Accesible
				if (possibleMoveNodes[i].canBeVisited)
				{
					possibleMoveNodes[i].zone.IsAccesable = true;
				}

				//Check if player will be able to move
				if (possibleMoveNodes[i].cost <= maxMovePoints
					&& possibleMoveNodes[i].zone != _playerZone
                    && possibleMoveNodes[i].zone.zonePosManager.IsFreeSpotInZone(_character))
				{
					possibleMoveNodes[i].zone.AssignPathNode(possibleMoveNodes[i]);

					var actionInfo = new ActionsInfo.ActionInfo()
					{
						ActionType = ActionType.Move,
						ActionPoints = _character.ActionPointsInfo.ActionTypesToUse(possibleMoveNodes[i].cost, ActionType.Move),
						RealatedElement = possibleMoveNodes[i].zone
					};

					possibleMoveNodes[i].zone.zoneActionManager.actionsInfo.AddActionInfo(actionInfo);
				}
			}
		}

		/// <summary>
		/// Range flags are set on every zone each weapon reaches before the affordability check, so
		/// ranges are still marked when the character cannot pay for combat.
		/// </summary>
		private void SetAttackInfo()
		{
			var firstWeaponPosible = false;
			var secondWeaponPosible = false;
			var dualActive = false;
			var weaponChoisePossible = false;
			var firstWeapon = _character.Hands.LeftHandWeapon as IBoardWeapon;
			var secondWeapon = _character.Hands.RightHandWeapon as IBoardWeapon;
			var firstAttackZones = _attackChecker.GetPossibleAttackZones(_character, firstWeapon);
			var secondAttackzones = _attackChecker.GetPossibleAttackZones(_character, secondWeapon);

			//Set Weapon range info
			foreach (var zone in firstAttackZones)
			{
				zone.zoneActionManager.actionsInfo.FirstWeaponInRange = true;
			}
			foreach (var zone in secondAttackzones)
			{
				zone.zoneActionManager.actionsInfo.SecondWeaponInRange = true;
			}

			if (!_character.ActionPoints.CanAffordAction(ActionType.Combat)) return; // Do not set attack action if not possible

			//Possible weapon choise
			var possibleAttackZones = new List<BoardZone>();
			// Merges both zone lists by walking them side by side up to the longer length and
			// skipping zones already added; for example, first [A, B] and second [B, C] give [A,
			// B, C].
			var firstSecondMax = (firstAttackZones.Count > secondAttackzones.Count ? firstAttackZones.Count : secondAttackzones.Count);
			for (int i = 0; i < firstSecondMax; ++i)
			{
				if (i < firstAttackZones.Count)
				{
					if (!possibleAttackZones.Contains(firstAttackZones[i]))
					{
						possibleAttackZones.Add(firstAttackZones[i]);
					}
				}

				if (i < secondAttackzones.Count)
				{
					if (!possibleAttackZones.Contains(secondAttackzones[i]))
					{
						possibleAttackZones.Add(secondAttackzones[i]);
					}
				}
			}

			dualActive = WeaponWithSkillsHelper.IsDualActive(_character);

			// Only zones holding zombies get a combat action. Both weapon flags are recomputed for
			// each zone, so one zone's result does not carry over to the next.
			for (int i = 0; i < possibleAttackZones.Count; ++i)
			{
				if (possibleAttackZones[i].GetZoneZombies().Count > 0)
				{
					firstWeaponPosible = SurvivorAttackChecker.WeaponPossibleToAttackIncludingReload(_character, firstWeapon);
					secondWeaponPosible = SurvivorAttackChecker.WeaponPossibleToAttackIncludingReload(_character, secondWeapon);

					if (firstWeaponPosible)
					{
						// A weapon counts only if it exists, can attack including a reload, and
						// reaches this particular zone.
						firstWeaponPosible = firstWeapon != null && firstAttackZones.Contains(possibleAttackZones[i]);
					}
					if (secondWeaponPosible)
					{
						secondWeaponPosible = secondWeapon != null && secondAttackzones.Contains(possibleAttackZones[i]);
					}

					// The player is offered a weapon choice only when both weapons work here and
					// dual use is not active.
					weaponChoisePossible = (firstWeaponPosible &&
						secondWeaponPosible &&
						!dualActive);

					var actionInfo = new ActionsInfo.ActionInfo()
					{
						ActionType = ActionType.Combat,
						ActionPoints = _character.ActionPointsInfo.ActionTypesToUse(1, ActionType.Combat),
						HideActionCost = true,
						RealatedElement = possibleAttackZones[i],
						WeaponsInfo = new ActionsInfo.ActionWeaponsInfo()
						{
							FirstWeaponPossible = firstWeaponPosible,
							SecondWeaponPossible = secondWeaponPosible,
							DualActive = dualActive,
							ChoisePossible = weaponChoisePossible,
						}
					};

					// The info is built for every zombie zone but stored only when at least one
					// weapon can attack there.
					if (firstWeaponPosible || secondWeaponPosible)
					{
						possibleAttackZones[i].zoneActionManager.actionsInfo.AddActionInfo(actionInfo); //Add Info
					}
				}
			}
		}

		private void SetSearchInfo()
		{
			// Searching is offered only in the character's own zone, when it can be paid for and
			// the zone allows a search.
			if (!_character.ActionPointsInfo.CanAffordAction(ActionType.Search)) return;
			if (!_playerZone.IsSearchPossible()) return;

			var actionInfo = new ActionsInfo.ActionInfo()
			{
				ActionType = ActionType.Search,
				ActionPoints = _character.ActionPointsInfo.ActionTypesToUse(1, ActionType.Search),
				RealatedElement = _playerZone
			};

			_playerZone.zoneActionManager.actionsInfo.AddActionInfo(actionInfo);
		}

		private void SetOpenDoorInfo()
		{
			if (!_character.ActionPointsInfo.CanAffordAction(ActionType.OpenDoor)) return;

			var firstWeapon = _character.Hands.LeftHandWeapon as IBoardWeapon;
			var secondWeapon = _character.Hands.RightHandWeapon as IBoardWeapon;

			// A door action needs at least one weapon in either hand, and OpenDoorAction relies on
			// this when it animates with the held weapon.
			if (null == firstWeapon && null == secondWeapon) return;

			var dualActive = WeaponWithSkillsHelper.IsDualActive(_character);
			// If either hand's weapon opens instantly, the cost is shown on every opening action;
			// otherwise it is hidden.
			var weaponInstantOpening = WeaponWithSkillsHelper.IsWeaponInstantOpening(firstWeapon, _character)
				|| WeaponWithSkillsHelper.IsWeaponInstantOpening(secondWeapon, _character);

			// Every barricade in the zone is offered, but doors only when closed and openable;
			// each gets its own action with both weapons allowed.
			var openableActionElements = _playerZone.GetZoneBarricades().Cast<BoardElement>().ToList();
			openableActionElements.AddRange(_playerZone.GetZoneDoors().Where(door => door.IsClosed() && door.CanBeOpened()).Cast<BoardElement>());

			foreach (var openableActionElement in openableActionElements)
			{
				var actionInfo = new ActionsInfo.ActionInfo()
				{
					ActionType = ActionType.OpenDoor,
					ActionPoints = _character.ActionPointsInfo.ActionTypesToUse(1, ActionType.OpenDoor),
					HideActionCost = !weaponInstantOpening,
					RealatedElement = openableActionElement,
					WeaponsInfo = new ActionsInfo.ActionWeaponsInfo()
					{
						FirstWeaponPossible = true,
						SecondWeaponPossible = true,
						DualActive = dualActive,
						ChoisePossible = true,
					}
				};

				_playerZone.zoneActionManager.actionsInfo.AddActionInfo(actionInfo);
			}
		}

		private void SetCollectInfo()
		{
			if (!_character.ActionPointsInfo.CanAffordAction(ActionType.Collect)) return;
			if (!_playerZone.HaveObjective()) return;

			var actionInfo = new ActionsInfo.ActionInfo()
			{
				ActionType = ActionType.Collect,
				ActionPoints = _character.ActionPointsInfo.ActionTypesToUse(1, ActionType.Collect),
				RealatedElement = _playerZone
			};

			_playerZone.zoneActionManager.actionsInfo.AddActionInfo(actionInfo);
		}

		private void SetRescueSurvivorInfo()
		{
			if (!_character.ActionPointsInfo.CanAffordAction(ActionType.RescueSurvivor)) return;
			if (!_playerZone.HaveSurvivor()) return;
			// A survivor cannot be rescued while any zombie shares the zone.
			if (0 < _playerZone.GetZoneZombies().Count) return;

			var actionInfo = new ActionsInfo.ActionInfo()
			{
				ActionType = ActionType.RescueSurvivor,
				ActionPoints = _character.ActionPointsInfo.ActionTypesToUse(1, ActionType.RescueSurvivor),
				RealatedElement = _playerZone
			};

			_playerZone.zoneActionManager.actionsInfo.AddActionInfo(actionInfo);
		}

		private void SetMakeNoiseInfo()
		{
			// Noise needs only the points, and it always targets the character's own zone.
			if (!_character.ActionPointsInfo.CanAffordAction(ActionType.Noise)) return;

			var actionInfo = new ActionsInfo.ActionInfo()
			{
				ActionType = ActionType.Noise,
				ActionPoints = _character.ActionPointsInfo.ActionTypesToUse(1, ActionType.Noise),
				RealatedElement = _playerZone
			};

			_playerZone.zoneActionManager.actionsInfo.AddActionInfo(actionInfo);
		}

		private void SetMedicInfo()
		{
			// Medic is offered only to a character with the medic skill who can pay, and only when
			// at least one character in the zone is injured.
			if (!_character.Skills.HasSkill(ConstantsSkills.Skill.medic)
				|| !_character.ActionPointsInfo.CanAffordAction(ActionType.Medic)) return;

			var anyoneInjured = false;
			var charactersInZone = _playerZone.GetZoneCharacters();

			for (int i = 0; i < charactersInZone.Count; ++i)
			{
				if (!charactersInZone[i].Health.IsInjured) continue;

				anyoneInjured = true;
				break;
			}

			if (!anyoneInjured) return;

			var actionInfo = new ActionsInfo.ActionInfo()
			{
				ActionType = ActionType.Medic,
				ActionPoints = _character.ActionPointsInfo.ActionTypesToUse(1, ActionType.Medic),
				RealatedElement = _playerZone
			};

			_playerZone.zoneActionManager.actionsInfo.AddActionInfo(actionInfo);
		}
	}
}
