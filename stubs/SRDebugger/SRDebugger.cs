// Stand-in for SRDebugger's missing part (the in-game debug console by Stompy Robot): the types
// that src/SROptions.cs and src/SRDebugger name but does not hold. No UI.

// raised by SROptions.OnPropertyChanged
public delegate void SROptionsPropertyChanged(object sender, string propertyName);

namespace SRDebugger
{
    public enum PinAlignment { TopLeft, TopRight, BottomLeft, BottomRight, CenterLeft, CenterRight, TopCenter, BottomCenter }

    // src's IProfilerService names it; nothing makes one
    public class CircularBuffer<T>
    {
    }
}

namespace SRDebugger.Services
{
    // src's ConsoleUpdatedEventHandler names it (that delegate lives in src)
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

    public sealed class OptionDefinition
    {
    }
}
