// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// The injection attributes: [Inject] (Id, Optional) and [InjectOptional], on fields, properties,
// methods, constructors and parameters.

using System;

namespace Zenject
{
    /// <summary>Where a dependency is looked for: this container and then its parents (Any), or only this
    /// container (Local).</summary>
    public enum InjectSources
    {
        Any,
        Local,
    }

    /// <summary>Common base of the injection attributes.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public abstract class InjectAttributeBase : Attribute
    {
        /// <summary>Identifier of the binding to use (null: an unnamed binding).</summary>
        public object Id { get; set; }

        /// <summary>When true, an unresolvable dependency is left unset instead of throwing.</summary>
        public bool Optional { get; set; }
    }

    /// <summary>Marks a member, a constructor or a parameter to be injected.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public class InjectAttribute : InjectAttributeBase
    {
    }

    /// <summary>Same as [Inject(Optional = true)].</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public class InjectOptionalAttribute : InjectAttributeBase
    {
        public InjectOptionalAttribute()
        {
            Optional = true;
        }
    }
}
