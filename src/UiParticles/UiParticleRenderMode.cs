namespace UiParticles
{
    /// <summary>
    /// Rendering modes for particles
    /// </summary>
    public enum UiParticleRenderMode
    {
        /// <summary>
        /// Particles always face the camera
        /// </summary>
        Billboard,

        /// <summary>
        /// Particles are stretched by their velocity
        /// </summary>
        StreachedBillboard
    }
}
