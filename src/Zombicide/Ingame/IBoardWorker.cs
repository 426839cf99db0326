namespace Selrolor.Zombicide.Ingame
{
	/// <summary>
	/// Something on the board that the turn flow waits for while it is working (animations, level-ups, goals)
	/// </summary>
	public interface IBoardWorker
	{
		bool IsWorking { get; }
	}
}
