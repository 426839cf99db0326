namespace Selrolor.Zombicide.UI.Characters
{
    /// <summary>
    ///  Character readiness state
    /// </summary>
    public enum ReadinessState
	{
        /// <summary>
        /// Character is ready for using
        /// </summary>
        Ready,

        /// <summary>
        /// Character is unavailable
        /// </summary>
        Unavliable,

        /// <summary>
        /// Character requires purchase to be ready for using
        /// </summary>
        ToBuy
    }
}
