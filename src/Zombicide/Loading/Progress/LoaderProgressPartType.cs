/*
 * Whether a loading part measures progress by count or by time.
 */
namespace Selrolor.Zombicide.Loading.Progress
{
	public enum LoaderProgressPartType
	{
		Count,
		Time
	}
}
