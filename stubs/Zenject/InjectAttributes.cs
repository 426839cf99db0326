// Replacement for the Zenject dependency-injection library (not Zenject's source): the injection attributes.

using System;

namespace Zenject
{
    // Any: this container, then its parents; Local: only this one
    public enum InjectSources
    {
        Any,
        Local,
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public abstract class InjectAttributeBase : Attribute
    {
        // null: an unnamed binding
        public object Id { get; set; }

        // an unresolvable dependency is left unset instead of throwing
        public bool Optional { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public class InjectAttribute : InjectAttributeBase
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public class InjectOptionalAttribute : InjectAttributeBase
    {
        public InjectOptionalAttribute()
        {
            Optional = true;
        }
    }
}
