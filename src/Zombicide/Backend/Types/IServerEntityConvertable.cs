/*
 * Lets an object produce its server-side representation, returned untyped as object.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public interface IServerEntityConvertable
	{
		object ToServerEntity();
	}
}
