/*
 * Compile-time switch, false, for receiving player experience rewards automatically.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsPlayerExperience
	{
		public const bool RECEIVE_REWARD_AUTOMATICALLY = false;
	}
}
