/*
 * Button for one board zone. Init places it at the zone's x and y and prepares its selection and
 * warning helpers; Show and Hide toggle the selection and the IsShown flag the manager reads. A
 * click selects the zone through the manager when the zone holds an action, and otherwise runs the
 * warning check.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class OnBoardZone : MonoBehaviour
	{
		[SerializeField] private OnBoardZoneSelection _boardZoneSelection;

		private OnBoardZoneWarning _warning;

		public BoardZone Zone { get; private set; }

		public OnBoardZoneSelection BoardZoneSelection
		{
			get { return _boardZoneSelection; }
		}

		public bool IsShown { get; private set; }

		public void Init(BoardZone zone)
		{
			Zone = zone;
			// The warning helper is created here, so Init must run before OnClicked reaches the
			// warning branch.
			_warning = new OnBoardZoneWarning(this);
			transform.position = new Vector3(zone.Positon.x, zone.Positon.y, transform.position.z);
			if (_boardZoneSelection != null)
			{
				_boardZoneSelection.Init(zone);
			}
		}

		public void Show(bool initial)
		{
			IsShown = true;
			if (_boardZoneSelection != null)
			{
				_boardZoneSelection.ShowSelection(initial);
			}
		}

		public void Hide()
		{
			IsShown = false;
			if (_boardZoneSelection != null)
			{
				_boardZoneSelection.HideSelection();
			}
		}

		public void OnClicked()
		{
			if (Zone == null || OnBoardUIManager.Instance == null)
			{
				return;
			}
			if (Zone.zoneActionManager.actionsInfo.IsActionInThisZone())
			{
				OnBoardUIManager.Instance.SelectZone(Zone);
			}
			else
			{
				_warning.CheckWarning();
			}
		}
	}
}
