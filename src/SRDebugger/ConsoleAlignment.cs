/*
 * Top and Bottom positions for the docked console, read and set through
 * IDockConsoleService.Alignment.
 */
namespace SRDebugger
{
	public enum ConsoleAlignment
	{
        Top,
        Bottom
	}
}
