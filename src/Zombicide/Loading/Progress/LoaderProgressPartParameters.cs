using UnityEngine;

namespace Selrolor.Zombicide.Loading.Progress
{
    /// <summary>
    /// Progress parameters for particular loader
    /// </summary>
    public struct LoaderProgressPartParameters
    {
        /// <summary>
        /// Estimation type
        /// </summary>
        public LoaderProgressPartType Type;

        /// <summary>
        /// Progress value from 0 to 1 (inclusive)
        /// </summary>
        public float Value;

        /// <summary>
        /// Estimated progress execution weight. Actual allocated time will depend on particular handlers execution time
        /// </summary>
        public int Weight;

        /// <summary>
        /// Create an instance
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <param name="weight"></param>
        public LoaderProgressPartParameters(LoaderProgressPartType type, float value, int weight = 1)
        {
            Type = type;
            // Only the lower bound is applied: -0.5 becomes 0, while 1.5 is kept as is.
            Value = Mathf.Max(value, 0);
            // Negative weights become 0, e.g. -3 gives 0.
            Weight = Mathf.Max(weight, 0);
        }
    }
}
