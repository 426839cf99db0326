/*
 * Static front for random numbers: Init stores one IRandomManager in a shared static field, and
 * every other static method forwards to it, so Init must run first.
 */
namespace RentaBex.Common.Plugin.Manager.Random
{
    public class RandomManager
    {
        public static IRandomManager InternalRandomManager;

        public RandomManager()
        {
        }

        /// <summary>
        /// Replaces any earlier implementation; if this has not run, the field is null and every
        /// other static method throws NullReferenceException.
        /// </summary>
        public static void Init(IRandomManager internalRandomManager)
        {
            InternalRandomManager = internalRandomManager;
        }

        public static int GetSeed()
        {
            return InternalRandomManager.GetSeed();
        }

        public static void SetSeed(int seed)
        {
            InternalRandomManager.SetSeed(seed);
        }

        public static float GetValue()
        {
            return InternalRandomManager.GetValue();
        }

        public static int GetValue(int min, int max)
        {
            return InternalRandomManager.GetValue(min, max);
        }
    }
}
