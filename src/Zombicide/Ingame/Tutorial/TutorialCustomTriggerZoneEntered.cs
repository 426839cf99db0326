/*
 * Tutorial trigger that sets IsTriggered when the serialized zone token raises its zone-entered
 * event; it subscribes in Awake and unsubscribes in OnDisable.
 */
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialCustomTriggerZoneEntered : UITutorialCustomTrigger
	{
		[SerializeField]
		private BoardTutorialZoneToken zoneToken;

		public TutorialCustomTriggerZoneEntered() {}

		private void Awake()
		{
			zoneToken.OnZoneEntered += ZoneEntered;
		}

		private void OnDisable()
		{
			zoneToken.OnZoneEntered -= ZoneEntered;
		}

		private void ZoneEntered()
		{
			IsTriggered = true;
		}
	}
}
