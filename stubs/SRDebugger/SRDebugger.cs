// Stand-in for SRDebugger's missing part (the in-game debug console by Stompy Robot), written for this project: the types
// that src/SROptions.cs and src/SRDebugger name but does not hold. No UI: options are read and invoked through
// OptionDefinition, made from an options object (such as SROptions.Current) by OptionDefinition.FromContainer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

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

        public CircularBuffer(int capacity)
        {
            if (capacity < 1) throw new ArgumentOutOfRangeException(nameof(capacity));
            items = new T[capacity];
        }

        public int Capacity { get { return items.Length; } }
        public int Count { get; private set; }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new IndexOutOfRangeException();
                return items[(start + index) % items.Length];
            }
        }

        public void PushBack(T item)
        {
            if (Count < items.Length) items[(start + Count++) % items.Length] = item;
            else
            {
                items[start] = item;
                start = (start + 1) % items.Length;
            }
        }

        public void Clear()
        {
            Array.Clear(items, 0, items.Length);
            start = 0;
            Count = 0;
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
        void Clear();
    }

    public class BugReport
    {
        public string Email;
        public string UserDescription;
        public Dictionary<string, Dictionary<string, object>> SystemInformation;
        public byte[] ScreenshotData;
    }
}

namespace SRDebugger.Internal
{
    public class InfoEntry
    {
        public string Title { get; set; }
        public object Value { get; set; }
        public bool IsPrivate { get; set; }

        public static InfoEntry Create(string name, object value, bool isPrivate = false)
        {
            return new InfoEntry { Title = name, Value = value, IsPrivate = isPrivate };
        }
    }

    /// <summary>One option of an options object: a property to read and write, or a method to invoke.</summary>
    public sealed class OptionDefinition
    {
        OptionDefinition(object target, MemberInfo member, PropertyInfo property, MethodInfo method)
        {
            Target = target;
            Property = property;
            Method = method;
            Name = ReadAttributeField<string>(member, "DisplayNameAttribute", "Name") ?? member.Name;
            Category = member.GetCustomAttribute<CategoryAttribute>()?.Category ?? "Default";
            SortPriority = ReadAttributeField<int?>(member, "SortAttribute", "SortPriority") ?? 0;
        }

        public string Name { get; private set; }
        public string Category { get; private set; }
        public int SortPriority { get; private set; }
        public object Target { get; private set; }
        public PropertyInfo Property { get; private set; }
        public MethodInfo Method { get; private set; }
        public bool IsMethod { get { return Method != null; } }

        /// <summary>The property's value; setting it needs a writable property.</summary>
        public object Value
        {
            get { return Property != null ? Property.GetValue(Target) : null; }
            set
            {
                if (Property == null || !Property.CanWrite) throw new InvalidOperationException("Option " + Name + " cannot be set");
                Property.SetValue(Target, value);
            }
        }

        public void Invoke()
        {
            if (Method == null) throw new InvalidOperationException("Option " + Name + " is not a method");
            Method.Invoke(Target, null);
        }

        /// <summary>
        /// The options of <paramref name="container"/>: its public readable instance properties and public parameterless void
        /// methods declared on its class, ordered by category, sort priority ([Sort]) and name.
        /// </summary>
        public static List<OptionDefinition> FromContainer(object container)
        {
            var list = new List<OptionDefinition>();
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
            foreach (var p in container.GetType().GetProperties(flags))
                if (p.CanRead && p.GetIndexParameters().Length == 0) list.Add(new OptionDefinition(container, p, p, null));
            foreach (var m in container.GetType().GetMethods(flags))
                if (!m.IsSpecialName && m.ReturnType == typeof(void) && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                    list.Add(new OptionDefinition(container, m, null, m));
            list.Sort((a, b) =>
            {
                int c = string.CompareOrdinal(a.Category, b.Category);
                if (c == 0) c = a.SortPriority.CompareTo(b.SortPriority);
                return c != 0 ? c : string.CompareOrdinal(a.Name, b.Name);
            });
            return list;
        }

        /// <summary>SROptions declares its attributes itself: they are found by name.</summary>
        static T ReadAttributeField<T>(MemberInfo member, string attributeName, string fieldName)
        {
            foreach (var attr in member.GetCustomAttributes(true))
            {
                if (attr.GetType().Name != attributeName) continue;
                var field = attr.GetType().GetField(fieldName);
                if (field != null && field.GetValue(attr) is T value) return value;
            }
            return default(T);
        }
    }
}
