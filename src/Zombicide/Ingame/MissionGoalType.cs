/*
 * Kinds of mission goal, named in lower case with underscores.
 */
namespace Selrolor.Zombicide.Ingame
{
	public enum MissionGoalType
	{
		collect_objective,
		kill_all_zombies,
		kill_n_zombies,
		reach_exit,
		survive_n_turns,
		collect_food,
		clear_area,
		rescue_survivor,
		find_clues
	}
}
