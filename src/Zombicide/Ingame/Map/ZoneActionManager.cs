/*
 * Gives a zone one ActionsInfo instance, created with the component and never replaced, plus a
 * settable reference to its on-board zone button.
 */
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	// actionsInfo is filled by ActionsInfoSetuper
	public class ZoneActionManager : MonoBehaviour
	{
		[SerializeField] private OnBoardZone _zoneButton;

		private readonly ActionsInfo _actionsInfo = new ActionsInfo();

		public ActionsInfo actionsInfo
		{
			get { return _actionsInfo; }
		}

		public OnBoardZone zoneButton
		{
			get { return _zoneButton; }
			set { _zoneButton = value; }
		}
	}
}
