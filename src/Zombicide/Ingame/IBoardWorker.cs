namespace Selrolor.Zombicide.Ingame
{
	// Something the turn flow waits for while it is working
	public interface IBoardWorker
	{
		bool IsWorking { get; }
	}
}
