/*
 * Queries over a character's action points: whether an action is affordable, its maximum cost,
 * which action types to spend for a needed count, and whether actions were used this turn.
 */
using Selrolor.Zombicide.Ingame.Characters.Skills;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public interface IActionPointsInfo
    {
        IActionPoint[] CharacterActionPoints { get; }
        bool CanAffordAction(ActionType action);
        int MaxCostOfAction(ActionType action);
        ActionType[] ActionTypesToUse(int neededActions, ActionType action);
        bool UsedActionsInTurn { get; }
    }
}
