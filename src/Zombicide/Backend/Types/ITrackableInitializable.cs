/*
 * An initializable object that also reports how far its initialization has progressed.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface ITrackableInitializable : IInitializable
	{
		float InitializationProgress { get; }
	}
}
