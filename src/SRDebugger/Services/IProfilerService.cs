namespace SRDebugger.Services
{
    /// <summary>
    /// Provides easy access to the currently running profiler data.
    /// </summary>
    /// <remarks>
    /// Must have the <see cref="SRDebugger.Profiler.ProfilerInfoProvider"/> installed somewhere in the Scene for this service to be available.
    /// </remarks>
    public interface IProfilerService
    {
        /// <summary>
        /// Gets the average frame time in milliseconds for all currently buffered frames.
        /// </summary>
        float AverageFrameTime { get; }

        /// <summary>
        /// Gets the most recent frame time in milliseconds.
        /// </summary>
        float LastFrameTime { get; }

        /// <summary>
        /// Gets the frame buffer.
        /// </summary>
        CircularBuffer<ProfilerFrame> FrameBuffer { get; }
    }
}
