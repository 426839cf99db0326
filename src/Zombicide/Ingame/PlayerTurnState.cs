/*
 * What the player is doing during the turn, with None for no state.
 */
namespace Selrolor.Zombicide.Ingame
{
	public enum PlayerTurnState
	{
		MoveMode,
		CombatMode,
		EmptyMode,
		PerformingAction,
		None
	}
}
