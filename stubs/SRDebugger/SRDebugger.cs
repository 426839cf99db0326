// Stand-in for SRDebugger's missing part (the in-game debug console by Stompy Robot), written for this project: the types
// that src/SROptions.cs and src/SRDebugger name but does not hold. No UI.

/// <summary>Raised by SROptions.OnPropertyChanged.</summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);

namespace SRDebugger
{
    public enum PinAlignment { TopLeft, TopRight, BottomLeft, BottomRight, CenterLeft, CenterRight, TopCenter, BottomCenter }

    /// <summary>The profiler's frame buffer (src's IProfilerService names it; nothing makes one).</summary>
    public class CircularBuffer<T>
    {
    }
}

namespace SRDebugger.Services
{
    /// <summary>The console log service (src's ConsoleUpdatedEventHandler names it; that delegate lives in src, so not here).</summary>
    public interface IConsoleService
    {
    }

    public class BugReport
    {
    }
}

namespace SRDebugger.Internal
{
    public class InfoEntry
    {
    }

    /// <summary>One option of an options object: a property to read and write, or a method to invoke.</summary>
    public sealed class OptionDefinition
    {
    }
}
