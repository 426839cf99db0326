/*
 * Tutorial action that activates the objective token assigned to the serialized token setter; it
 * does nothing when no setter is assigned.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialActivateObjectiveTokenAction : BasicAction
	{
		[SerializeField]
		private ObjectiveTokenSetter tokenSetter;

		public TutorialActivateObjectiveTokenAction() {}

		protected override void Execution()
		{
			if (tokenSetter == null)
			{
				return;
			}

			BoardObjectiveToken tokenToActivate = tokenSetter.GetAssignedToken();
			tokenToActivate.Activate();
		}
	}
}
