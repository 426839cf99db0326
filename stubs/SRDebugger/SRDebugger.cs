// Stand-in for SRDebugger's missing part (the in-game debug console by Stompy Robot), written for this project: the types
// that src/SROptions.cs and src/SRDebugger name but does not hold. No UI.
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>Raised by SROptions.OnPropertyChanged.</summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);

namespace SRDebugger
{
    public enum PinAlignment { TopLeft, TopRight, BottomLeft, BottomRight, CenterLeft, CenterRight, TopCenter, BottomCenter }

    /// <summary>A fixed-capacity buffer: pushing past the capacity drops the oldest item.</summary>
    public class CircularBuffer<T> : IEnumerable<T>
    {
        readonly T[] items;
        int start;
        public int Count { get; private set; }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new IndexOutOfRangeException();
                return items[(start + index) % items.Length];
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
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
