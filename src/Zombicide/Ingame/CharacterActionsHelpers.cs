/*
 * Answers whether any board zone currently offers a given action, or any action at all, by
 * scanning the ActionsInfo of every zone the board controller holds.
 */
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame
{
	// Reads what ActionsInfoSetuper last stored in the zones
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
			// With no controller or no board info the scan sees an empty list, so both queries
			// return false.
			return game != null && game.BoardInfoHolder != null ? game.BoardInfoHolder.AllMapZones : new System.Collections.Generic.List<BoardZone>();
		}
	}
}
