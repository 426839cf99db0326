/*
 * Tutorial trigger that sets IsTriggered once the serialized objective token setter reports a
 * collected objective; it subscribes in Awake and unsubscribes in OnDestroy.
 */
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialCustomTriggerObjectiveCollected : UITutorialCustomTrigger
	{
		[SerializeField]
		private ObjectiveTokenSetter objetiveTokenSetter;

		public TutorialCustomTriggerObjectiveCollected() {}

		private void Awake()
		{
			objetiveTokenSetter.OnObjectiveCollected += TokenSetterCollected;
		}

		private void OnDestroy()
		{
			objetiveTokenSetter.OnObjectiveCollected -= TokenSetterCollected;
		}

		private void TokenSetterCollected(Map.BoardObjectiveToken token)
		{
			IsTriggered = true;
		}
	}
}
