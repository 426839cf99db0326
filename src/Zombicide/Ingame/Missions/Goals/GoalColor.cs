/*
 * Colours a goal can be given, named in lower case.
 */
namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
	public enum GoalColor
	{
		red,
		green,
		blue,
		yellow,
		purple
	}
}
