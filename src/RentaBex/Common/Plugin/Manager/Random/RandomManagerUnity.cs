/*
 * Implements IRandomManager on UnityEngine.Random's global state, so reseeding here also changes
 * results for other Unity code drawing from that generator.
 */
namespace RentaBex.Common.Plugin.Manager.Random
{
    public class RandomManagerUnity : IRandomManager
    {
        public RandomManagerUnity()
        {
        }

        public int GetSeed()
        {
            return UnityEngine.Random.seed;
        }

        public void SetSeed(int seed)
        {
            UnityEngine.Random.seed = seed;
            UnityEngine.Random.seed = seed;
        }

        public float GetValue()
        {
            return UnityEngine.Random.value;
        }

        public int GetValue(int min, int max)
        {
            // Unity's integer Range excludes max, so GetValue(0, 3) yields 0, 1 or 2.
            return UnityEngine.Random.Range(min, max);
        }
    }
}
