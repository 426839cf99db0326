/*
 * Fires a named trigger on an Animator and, if configured, first resets every trigger parameter on
 * it, so only the new trigger stays pending. A missing trigger name or Animator makes the action
 * do nothing.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Actions
{
	public class SetAnimatorTriggerGameAction : BasicAction
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private string triggerName;
		[SerializeField]
		private bool clearOtherTriggers;

		protected override void Execution() {
			if (string.IsNullOrEmpty(triggerName)) {
				return;
			}

			if(null == animator) {
				return;
			}

			// Resetting first keeps triggers set earlier and not yet consumed from firing
			// transitions along with the new one.
			if (clearOtherTriggers) {
				ClearTriggers();
			}

			animator.SetTrigger(triggerName);
		}

		/// <summary>
		/// Walks all Animator parameters and resets only those of Trigger type; bools, ints and
		/// floats keep their values.
		/// </summary>
		private void ClearTriggers() {
			foreach (AnimatorControllerParameter parameter in animator.parameters) {
				if (AnimatorControllerParameterType.Trigger == parameter.type) {
					animator.ResetTrigger(parameter.name);
				}
			}
		}
	}
}
