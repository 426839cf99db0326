// Replacement for the Zenject dependency-injection library (not Zenject's source): what a binding holds and the fluent
// binders DiContainer.Bind... returns. A binding is registered as soon as Bind is called; the chain then fills it in.

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UObject = UnityEngine.Object;

namespace Zenject
{
    internal enum FromKind
    {
        New,
        Instance,
        ComponentInNewPrefab,
        Custom,
    }

    internal enum ScopeKind
    {
        Transient,
        Single,
        Cached,
    }

    internal sealed class CreationInfo
    {
        public FromKind Kind = FromKind.New;
        public object Instance;
        public UObject Prefab;
        public string TransformGroup;
        public Func<DiContainer, InjectContext, Type, object> Custom;
    }

    internal sealed class BindInfo
    {
        public BindInfo(DiContainer container, IEnumerable<Type> contractTypes)
        {
            Container = container;
            ContractTypes = contractTypes.Distinct().ToList();
        }

        public readonly DiContainer Container;
        public readonly List<Type> ContractTypes;
        public readonly List<Type> ToTypes = new List<Type>();
        public object Identifier;
        public ScopeKind Scope;
        public readonly CreationInfo Creation = new CreationInfo();
        public readonly List<Func<InjectContext, bool>> Conditions = new List<Func<InjectContext, bool>>();
        public bool NonLazy;
        public readonly Dictionary<Type, object> Cache = new Dictionary<Type, object>();

        public void SetToTypes(IEnumerable<Type> types)
        {
            ToTypes.Clear();
            foreach (Type type in types)
            {
                foreach (Type contract in ContractTypes)
                {
                    if (!contract.IsAssignableFrom(type))
                    {
                        throw new ZenjectException(string.Format("Cannot bind '{0}' to '{1}': it does not derive from it.", ZenUtil.TypeName(contract), ZenUtil.TypeName(type)));
                    }
                }

                ToTypes.Add(type);
            }
        }

        public void SetInstance(object instance)
        {
            if (instance != null)
            {
                foreach (Type contract in ContractTypes)
                {
                    if (!contract.IsInstanceOfType(instance))
                    {
                        throw new ZenjectException(string.Format("Cannot bind an instance of '{0}' to '{1}'.", ZenUtil.TypeName(instance.GetType()), ZenUtil.TypeName(contract)));
                    }
                }
            }

            Creation.Kind = FromKind.Instance;
            Creation.Instance = instance;
        }
    }

    #region Binders (the fluent chain)

    /// <summary>
    /// Zenject's IfNotBoundBinder has IfNotBound, which skips a binding whose contract is already
    /// bound. This stub has no such method, and StartBinding registers each binding as soon as Bind
    /// is called, so a second Bind of a contract always adds another binding.
    /// </summary>
    public class IfNotBoundBinder
    {
        internal IfNotBoundBinder(BindInfo bindInfo)
        {
            BindInfo = bindInfo;
        }

        internal BindInfo BindInfo { get; private set; }
    }

    public class NonLazyBinder : IfNotBoundBinder
    {
        internal NonLazyBinder(BindInfo bindInfo) : base(bindInfo)
        {
        }

        public IfNotBoundBinder NonLazy()
        {
            BindInfo.NonLazy = true;
            BindInfo.Container.OnNonLazy(BindInfo);
            return this;
        }
    }

    public class ConditionCopyNonLazyBinder : NonLazyBinder
    {
        internal ConditionCopyNonLazyBinder(BindInfo bindInfo) : base(bindInfo)
        {
        }

        public NonLazyBinder When(Func<InjectContext, bool> condition)
        {
            BindInfo.Conditions.Add(condition);
            return this;
        }

        // T or a class derived from it
        public NonLazyBinder WhenInjectedInto<T>()
        {
            return WhenInjectedInto(typeof(T));
        }

        public NonLazyBinder WhenInjectedInto(params Type[] targets)
        {
            return When(context => context.ObjectType != null && targets.Any(t => t.IsAssignableFrom(context.ObjectType)));
        }
    }

    /// <summary>
    /// Zenject's ArgConditionCopyNonLazyBinder adds WithArguments for extra constructor and member
    /// arguments; this stub adds nothing to the chain at this step.
    /// </summary>
    public class ArgConditionCopyNonLazyBinder : ConditionCopyNonLazyBinder
    {
        internal ArgConditionCopyNonLazyBinder(BindInfo bindInfo) : base(bindInfo)
        {
        }
    }

    // AsSingle: one instance per concrete type and container, shared across bindings; AsCached: one per binding;
    // AsTransient: a new one each time
    public class ScopeArgConditionCopyNonLazyBinder : ArgConditionCopyNonLazyBinder
    {
        internal ScopeArgConditionCopyNonLazyBinder(BindInfo bindInfo) : base(bindInfo)
        {
        }

        /// <summary>
        /// Only AsSingle is offered here. Zenject's binder also has AsCached and AsTransient, so a
        /// chain through this binder cannot pick those, and Scope keeps its enum default,
        /// Transient, unless AsSingle is called.
        /// </summary>
        public ArgConditionCopyNonLazyBinder AsSingle()
        {
            BindInfo.Scope = ScopeKind.Single;
            return this;
        }
    }

    public class IdScopeArgConditionCopyNonLazyBinder : ScopeArgConditionCopyNonLazyBinder
    {
        internal IdScopeArgConditionCopyNonLazyBinder(BindInfo bindInfo) : base(bindInfo)
        {
        }
    }

    // default: FromNew
    public class FromBinder : ScopeArgConditionCopyNonLazyBinder
    {
        /// <summary>
        /// Zenject's FromBinder offers FromNew, FromMethod, FromComponentInNewPrefab, FromResolve
        /// and more. This one adds none of them, so FromInstance on the generic and non-generic
        /// subclasses is the only From method in the chain.
        /// </summary>
        internal FromBinder(BindInfo bindInfo) : base(bindInfo)
        {
        }
    }

    public class FromBinderGeneric<TContract> : FromBinder
    {
        internal FromBinderGeneric(BindInfo bindInfo) : base(bindInfo)
        {
        }

        // not injected by the binding
        public ScopeArgConditionCopyNonLazyBinder FromInstance(TContract instance)
        {
            BindInfo.SetInstance(instance);
            return this;
        }
    }

    public class FromBinderNonGeneric : FromBinder
    {
        internal FromBinderNonGeneric(BindInfo bindInfo) : base(bindInfo)
        {
        }

        public ScopeArgConditionCopyNonLazyBinder FromInstance(object instance)
        {
            BindInfo.SetInstance(instance);
            return this;
        }
    }

    public class ConcreteBinderGeneric<TContract> : FromBinderGeneric<TContract>
    {
        internal ConcreteBinderGeneric(BindInfo bindInfo) : base(bindInfo)
        {
        }

        public FromBinderGeneric<TConcrete> To<TConcrete>() where TConcrete : TContract
        {
            BindInfo.SetToTypes(new[] { typeof(TConcrete) });
            return new FromBinderGeneric<TConcrete>(BindInfo);
        }
    }

    public class ConcreteIdBinderGeneric<TContract> : ConcreteBinderGeneric<TContract>
    {
        internal ConcreteIdBinderGeneric(BindInfo bindInfo) : base(bindInfo)
        {
        }

        public ConcreteBinderGeneric<TContract> WithId(object identifier)
        {
            BindInfo.Identifier = identifier;
            return this;
        }
    }

    public class ConcreteBinderNonGeneric : FromBinderNonGeneric
    {
        internal ConcreteBinderNonGeneric(BindInfo bindInfo) : base(bindInfo)
        {
        }
    }

    public class ConcreteIdBinderNonGeneric : ConcreteBinderNonGeneric
    {
        internal ConcreteIdBinderNonGeneric(BindInfo bindInfo) : base(bindInfo)
        {
        }

        public ConcreteBinderNonGeneric WithId(object identifier)
        {
            BindInfo.Identifier = identifier;
            return this;
        }
    }

    #endregion
}
