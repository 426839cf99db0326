/*
 * One action point: its action type and skill, lock and used flags, and the danger level that
 * unlocks it.
 */
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Ingame.UI;

namespace Selrolor.Zombicide.Ingame
{
	public interface IActionPoint
	{
		ActionType ActionType { get; }
		BoardSkill BoardSkill { get; }
		bool IsLocked { get; }
		bool WasUsed { get; }
		DangerLevel UnlockLevel { get; }
	}
}
