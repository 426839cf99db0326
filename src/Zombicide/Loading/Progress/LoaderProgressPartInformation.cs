using UnityEngine;

namespace Selrolor.Zombicide.Loading.Progress
{
    /// <summary>
    /// Progress information for particular loader
    /// </summary>
    public struct LoaderProgressPartInformation
    {
        /// <summary>
        /// Reason for progress updating
        /// </summary>
        public object Reason;

        /// <summary>
        /// Progress parameters for particular loader
        /// </summary>
        public LoaderProgressPartParameters Parameters;

        /// <summary>
        /// Create an instance
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <param name="weight"></param>
        public LoaderProgressPartInformation(object reason, LoaderProgressPartType type, float value, int weight = 1)
        {
            // Stored as given, null included.
            Reason = reason;
            // Value and weight are clamped to non-negative by the parameters constructor; weight
            // defaults to 1, so unweighted parts count equally.
            Parameters = new LoaderProgressPartParameters(type, value, weight);
        }
    }
}
