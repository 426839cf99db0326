/*
 * Drives the dice roller panel. The caller opens it with an action type, fills in weapon odds and
 * damage, sets the dice count, then starts a one-second result animation. When the animation ends
 * the panel shows the hit count and runs the caller's callback. The confirm and reroll buttons
 * forward to assignable callbacks, and cancel clicks raise OnCancelRolling unless closing is
 * blocked or dice are rolling. Unassigned widgets are skipped throughout.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class DiceRollerUI : MonoBehaviour
	{
		private const float DICE_ANIMATION_DURATION = 1f;

		[SerializeField] private GameObject _panel;
		[SerializeField] private Text _accuracyText;
		[SerializeField] private Text _damageText;
		[SerializeField] private Text _diceCountText;
		[SerializeField] private Text _resultsText;
		[SerializeField] private Image _actionPointIcon;
		[SerializeField] private Image _reloadActionPointIcon;
		[SerializeField] private GameObject _reloadAction;
		[SerializeField] private GameObject _dualIndicator;
		[SerializeField] private Transform _firstActionPointHolder;
		[SerializeField] private Transform _rerollButtonHolder;
		[SerializeField] private Button _confirmButton;
		[SerializeField] private Button _rerollButton;
		[SerializeField] private Button _cancelButton;
		[SerializeField] private Button _backgroundCancelButton;

		private Tween _diceAnimation;

		/// <summary>
		/// Raised only through CancelClicked; the confirm and reroll handlers below are plain
		/// delegate properties instead.
		/// </summary>
		public event Action OnCancelRolling;

		public Action OnConfirmButtonClicked { get; set; }

		public Action OnRerollButtonClicked { get; set; }

		// A tutorial step may keep the roller open
		public bool ClosingNotAllowed { get; set; }

		public bool IsDisplayed { get; private set; }

		/// <summary>
		/// True from StartDicesAnimation until its delayed call runs or HideDiceRoller kills it.
		/// </summary>
		public bool IsRolling { get { return _diceAnimation != null; } }

		public bool RerollButtonsDisplayed { get; private set; }

		public ActionType ActionPointType { get; private set; }

		public bool CombatRolling { get; private set; }

		public IBoardWeapon Weapon { get; private set; }

		public float Accuracy { get; private set; }

		public int MinDamage { get; private set; }

		public int MaxDamage { get; private set; }

		public int DicesToRoll { get; private set; }

		public bool[] LastResults { get; private set; }

		/// <summary>
		/// Falls back to this object's transform when no holder is assigned.
		/// </summary>
		public Transform FirstActionPointHolder { get { return _firstActionPointHolder != null ? _firstActionPointHolder : transform; } }

		public Transform RerollButtonHolder { get { return _rerollButtonHolder != null ? _rerollButtonHolder : transform; } }

		public Button CancleButton { get { return _cancelButton; } }

		public Button BackgroundCancelButton { get { return _backgroundCancelButton; } }

		private void Awake()
		{
			if (_confirmButton != null) _confirmButton.onClick.AddListener(ConfirmClicked);
			if (_rerollButton != null) _rerollButton.onClick.AddListener(RerollClicked);
			if (_cancelButton != null) _cancelButton.onClick.AddListener(CancelClicked);
			// The cancel button and the background both route to CancelClicked, so the same blocks
			// apply to each.
			if (_backgroundCancelButton != null) _backgroundCancelButton.onClick.AddListener(CancelClicked);
		}

		public void DisplayDiceRoller(ActionType actionPointType, bool combatRolling)
		{
			ActionPointType = actionPointType;
			CombatRolling = combatRolling;
			// LastResults stays null until the next StartDicesAnimation.
			LastResults = null;
			IsDisplayed = true;
			RerollButtonsDisplayed = false;
			SetActive(_panel, true);
			// The confirm and reroll buttons stay hidden until DisplayRerollButtons is called.
			SetActive(_rerollButton, false);
			SetActive(_confirmButton, false);
			SetText(_resultsText, string.Empty);
			SetText(_damageText, string.Empty);
			if (_actionPointIcon != null && ActionsIconsHolder.Instance != null)
			{
				_actionPointIcon.sprite = ActionsIconsHolder.Instance.GetActionIcon(actionPointType);
			}
		}

		public void SetDiceRollerInfo(IBoardWeapon weapon, float accuracy, int minDamage, int maxDamage, bool dual)
		{
			SetDiceRollerInfo(weapon, accuracy, dual);
			MinDamage = minDamage;
			MaxDamage = maxDamage;
			// A range is shown only when the bounds differ: 2 and 4 give "2-4", while 3 and 3 give
			// "3".
			SetText(_damageText, minDamage == maxDamage ? minDamage.ToString() : string.Format("{0}-{1}", minDamage, maxDamage));
		}

		public void SetDiceRollerInfo(IBoardWeapon weapon, float accuracy, bool dual)
		{
			Weapon = weapon;
			Accuracy = accuracy;
			// Accuracy is a fraction, so 0.42 shows as "42%".
			SetText(_accuracyText, string.Format("{0}%", Mathf.RoundToInt(accuracy * 100f)));
			SetActive(_dualIndicator, dual);
		}

		public void DisplayDicesToRoll(int dicesCount)
		{
			DicesToRoll = dicesCount;
			// A new count also hides the confirm and reroll buttons left over from an earlier
			// roll.
			RerollButtonsDisplayed = false;
			SetActive(_rerollButton, false);
			SetActive(_confirmButton, false);
			SetText(_diceCountText, dicesCount.ToString());
		}

		public void DisplayReloadAction(ActionType actionPointType, bool show)
		{
			SetActive(_reloadAction, show);
			if (_reloadActionPointIcon != null && ActionsIconsHolder.Instance != null)
			{
				_reloadActionPointIcon.sprite = ActionsIconsHolder.Instance.GetActionIcon(actionPointType);
			}
		}

		public void HideReloadAction()
		{
			SetActive(_reloadAction, false);
		}

		public void StartDicesAnimation(bool[] results, Action onResultShowed)
		{
			LastResults = results;
			SetText(_resultsText, string.Empty);
			// Killing without completing drops the pending callback, so only the newest
			// onResultShowed runs.
			if (_diceAnimation != null) _diceAnimation.Kill(false);
			_diceAnimation = DOVirtual.DelayedCall(DICE_ANIMATION_DURATION, () =>
			{
				_diceAnimation = null;
				int hits = 0;
				// Results {true, false, true, true} display "3/4".
				foreach (bool result in results) if (result) hits++;
				SetText(_resultsText, string.Format("{0}/{1}", hits, results.Length));
				if (onResultShowed != null) onResultShowed();
			});
		}

		public void DisplayRerollButtons()
		{
			RerollButtonsDisplayed = true;
			SetActive(_rerollButton, true);
			SetActive(_confirmButton, true);
		}

		public void HideDiceRoller()
		{
			// Hiding mid-animation also drops its onResultShowed callback.
			if (_diceAnimation != null) _diceAnimation.Kill(false);
			_diceAnimation = null;
			IsDisplayed = false;
			RerollButtonsDisplayed = false;
			SetActive(_panel, false);
		}

		public void ConfirmClicked()
		{
			// The flag is cleared before invoking, so RerollButtonsDisplayed is already false when
			// the handler runs.
			RerollButtonsDisplayed = false;
			if (OnConfirmButtonClicked != null) OnConfirmButtonClicked();
		}

		public void RerollClicked()
		{
			RerollButtonsDisplayed = false;
			if (OnRerollButtonClicked != null) OnRerollButtonClicked();
		}

		public void CancelClicked()
		{
			// Cancel does nothing while ClosingNotAllowed is set or an animation is running, and
			// it never hides the panel itself.
			if (ClosingNotAllowed || IsRolling)
			{
				return;
			}
			if (OnCancelRolling != null) OnCancelRolling();
		}

		/// <summary>
		/// Both overloads ignore null references, so unassigned inspector fields are simply
		/// skipped.
		/// </summary>
		private static void SetActive(Component component, bool active)
		{
			if (component != null) component.gameObject.SetActive(active);
		}

		private static void SetActive(GameObject target, bool active)
		{
			if (target != null) target.SetActive(active);
		}

		private static void SetText(Text text, string value)
		{
			if (text != null) text.text = value;
		}
	}
}
