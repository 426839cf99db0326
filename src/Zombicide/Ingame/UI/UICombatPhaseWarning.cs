/*
 * Toggles the combat-phase warning and the steady-hand panel, keeping properties that mirror what
 * is shown; HideWarnings resets both.
 */
using Selrolor.Zombicide.Ingame.Characters.Skills;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UICombatPhaseWarning : MonoBehaviour
	{
		[SerializeField] private GameObject _warning;
		[SerializeField] private GameObject _steadyHand;

		public bool WarningShown { get; private set; }

		public BoardSkill SteadyHandSkill { get; private set; }

		public void ShowWarning()
		{
			WarningShown = true;
			if (_warning != null) _warning.SetActive(true);
		}

		public void ShowSteadyHand(BoardSkill skill)
		{
			// The skill is stored even when no panel is assigned, so SteadyHandSkill still reports
			// it.
			SteadyHandSkill = skill;
			if (_steadyHand != null)
			{
				_steadyHand.SetActive(true);
				Selrolor.Zombicide.UI.UIContainer<BoardSkill>.InstallInChildren(_steadyHand, skill);
			}
		}

		public void HideWarnings()
		{
			WarningShown = false;
			SteadyHandSkill = null;
			if (_warning != null) _warning.SetActive(false);
			if (_steadyHand != null) _steadyHand.SetActive(false);
		}
	}
}
