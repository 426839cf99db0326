/*
 * Implemented by goal objects with an Activate step.
 */
namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
	public interface IGoalActivate
	{
		void Activate();
	}
}
