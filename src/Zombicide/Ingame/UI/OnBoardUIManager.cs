/*
 * Drives the zone buttons and the pooled action buttons that the board shows for the selected
 * character. Init pairs each zone with a zone button, creating one from the prefab when the zone
 * has none. SetUpOnBoardUI clears the earlier UI, records the character and its zone, then spawns
 * action buttons for every zone whose action infos match the current turn state. Clicking an
 * action passes it to the player turn unless an action is already running. The static Instance,
 * set in Awake, is how zone buttons reach this manager.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class OnBoardUIManager : MonoBehaviour
	{
		public static OnBoardUIManager Instance { get; private set; }

		/// <summary>
		/// Used only for zones whose action manager has no button yet; the created button is stored
		/// back on the zone.
		/// </summary>
		[SerializeField] private OnBoardZone _zoneButtonPrefab;

		[Inject] private OnBoardAction.Pool _actionsPool;

		/// <summary>
		/// Filled by ShowAction from the pool and emptied, with each button despawned, in
		/// HideOnBoardUI.
		/// </summary>
		private readonly List<OnBoardAction> _shownActions = new List<OnBoardAction>();
		private readonly List<OnBoardZone> _zoneButtons = new List<OnBoardZone>();
		private BoardCharacter _character;

		public BoardZone CurrentlySelectedZone { get; private set; }

		public IList<OnBoardAction> ShownActions
		{
			get { return _shownActions.AsReadOnly(); }
		}

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			// Clears the static only while it still points here, so destroying an old manager does
			// not undo a newer one's Awake.
			if (Instance == this)
			{
				Instance = null;
			}
		}

		public void Init(List<BoardZone> zones)
		{
			foreach (var zone in zones)
			{
				if (zone == null || zone.zoneActionManager == null)
				{
					continue;
				}
				OnBoardZone zoneButton = zone.zoneActionManager.zoneButton;
				if (zoneButton == null && _zoneButtonPrefab != null)
				{
					zoneButton = Instantiate(_zoneButtonPrefab, transform, false);
					zoneButton.name = "ZoneButton_" + zone.name;
					zone.zoneActionManager.zoneButton = zoneButton;
				}
				if (zoneButton != null)
				{
					zoneButton.Init(zone);
					_zoneButtons.Add(zoneButton);
				}
			}
		}

		public void SetUpOnBoardUI(BoardCharacter character)
		{
			// Hiding first despawns earlier buttons, so repeated calls do not stack them; a null
			// character leaves the board UI empty.
			HideOnBoardUI();
			if (character == null)
			{
				return;
			}
			_character = character;
			CurrentlySelectedZone = character.GetZone();
			ShowActions(true);
		}

		public void SelectZone(BoardZone zone)
		{
			CurrentlySelectedZone = zone;
			foreach (var zoneButton in _zoneButtons)
			{
				if (zoneButton != null && zoneButton.IsShown)
				{
					zoneButton.Show(false);
				}
			}
		}

		public void HideOnBoardUI()
		{
			foreach (var action in _shownActions)
			{
				if (action == null)
				{
					continue;
				}
				action.Hide();
				if (_actionsPool != null)
				{
					_actionsPool.Despawn(action);
				}
			}
			_shownActions.Clear();
			foreach (var zoneButton in _zoneButtons)
			{
				if (zoneButton != null)
				{
					zoneButton.Hide();
				}
			}
			CurrentlySelectedZone = null;
			_character = null;
		}

		private void ShowActions(bool initial)
		{
			var game = BoardGameController.Instance;
			bool combatMode = game.BoardPlayerTurn.TurnState == PlayerTurnState.CombatMode;
			var weapon = game.BoardPlayerTurn.CurrentWeapon;
			// Picks which weapon flag of each action info applies: the left-hand weapon counts as
			// first, any other weapon as second.
			bool firstWeapon = _character.Hands.LeftHandWeapon as IBoardWeapon == weapon;

			foreach (var zone in game.BoardInfoHolder.AllMapZones)
			{
				if (zone == null)
				{
					continue;
				}
				bool zoneShown = false;
				foreach (var info in zone.zoneActionManager.actionsInfo.GetALlActionInfos())
				{
					// Combat actions are kept only in combat mode and other actions only outside
					// it, e.g. a non-combat action is skipped while combat mode is on.
					if (combatMode != (info.ActionType == ActionType.Combat))
					{
						continue;
					}
					if (combatMode && !(firstWeapon ? info.WeaponsInfo.FirstWeaponPossible : info.WeaponsInfo.SecondWeaponPossible))
					{
						continue;
					}
					ShowAction(info);
					zoneShown = true;
				}
				if (zoneShown && zone.zoneActionManager.zoneButton != null)
				{
					// A zone button is shown only when at least one action of its zone was
					// spawned.
					zone.zoneActionManager.zoneButton.Show(initial);
				}
			}
		}

		private void ShowAction(ActionsInfo.ActionInfo info)
		{
			if (_actionsPool == null)
			{
				Debug.LogError("[Board] The pool of action buttons is not bound");
				return;
			}
			OnBoardAction action = _actionsPool.Spawn(info);
			action.onClick.AddListener(() => ActionClicked(action));
			action.Show();
			_shownActions.Add(action);
		}

		private void ActionClicked(OnBoardAction action)
		{
			var playerTurn = BoardGameController.Instance.BoardPlayerTurn;
			// Ignores clicks while an action is being performed or when no character is taking its
			// turn.
			if (playerTurn.TurnState == PlayerTurnState.PerformingAction || playerTurn.CurrentCharacter == null)
			{
				return;
			}
			playerTurn.PerformAction(action);
		}
	}
}
