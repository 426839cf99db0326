using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame
{
	/// <summary>
	/// Reads the actions that ActionsInfoSetuper last stored in the board's zones for a survivor
	/// </summary>
	public static class CharacterActionsHelpers
	{
		public static bool IsActionPossibleToDo(ActionType actionType)
		{
			foreach (BoardZone zone in Zones())
			{
				if (zone.zoneActionManager != null && zone.zoneActionManager.actionsInfo.ActionPossible(actionType))
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsAnyActionPossibleToDo()
		{
			foreach (BoardZone zone in Zones())
			{
				if (zone.zoneActionManager != null && zone.zoneActionManager.actionsInfo.IsActionInThisZone())
				{
					return true;
				}
			}
			return false;
		}

		private static System.Collections.Generic.List<BoardZone> Zones()
		{
			var game = BoardGameController.Instance;
			return game != null && game.BoardInfoHolder != null ? game.BoardInfoHolder.AllMapZones : new System.Collections.Generic.List<BoardZone>();
		}
	}
}
