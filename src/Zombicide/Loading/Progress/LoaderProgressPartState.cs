/*
 * States of a loading part: Undefined is 0, Started 1 and Done 3, so no member has the value 2.
 */
namespace Selrolor.Zombicide.Loading.Progress
{
	public enum LoaderProgressPartState
	{
		Undefined,
		Started,
		Done = 3
	}
}
