/*
 * Implemented by goal objects that take a goal colour.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
	public interface IGoalColorize
	{
		void Colorize(GoalColor color);
	}
}
