/*
 * Per-frame timing sample of the kind stored in IProfilerService's circular FrameBuffer.
 */
namespace SRDebugger.Services
{
    public struct ProfilerFrame
    {
        public double FrameTime;
        public double OtherTime;
        public double RenderTime;
        public double UpdateTime;
    }
}
