/*
 * Settable flag for goal relation and an overriding message key.
 */
namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
	public interface IGoalRelated
	{
		bool IsGoalRelated { get; set; }
		string OverrideMessageKey { get; set; }
	}
}
