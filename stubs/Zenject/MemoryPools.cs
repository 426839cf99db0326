// Replacement for the Zenject dependency-injection library (not Zenject's source).
// Memory pools: MemoryPool<..., TValue> and MonoMemoryPool<..., TValue> (items are game objects, inactive
// while in the pool), their settings, and the binder chain of DiContainer.BindMemoryPool:
// WithInitialSize / FromComponentInNewPrefab / UnderTransformGroup.

using System;
using System.Collections.Generic;
using UnityEngine;
using UObject = UnityEngine.Object;

namespace Zenject
{
    #region Settings and interfaces

    public class MemoryPoolSettings
    {
        /// <summary>
        /// Zenject's settings also hold a maximum size and an expand method, but only the initial
        /// size is kept here. A pool with no free item always makes exactly one more.
        /// </summary>
        public int InitialSize;
    }

    /// <summary>
    /// Empty here, unlike Zenject's interface, which exposes active and inactive counts and methods
    /// such as Clear, Resize and Despawn.
    /// </summary>
    public interface IMemoryPool
    {
    }

    internal interface IMemoryPoolSetup<TContract>
    {
        void Setup(MemoryPoolSettings settings, Func<TContract> factory);
    }

    #endregion

    #region Pools

    // Spawn: takes an inactive item (made when none is left), OnSpawned, then Reinitialize; Despawn: OnDespawned, back to the pool
    public abstract class MemoryPoolBase<TContract> : IMemoryPool, IMemoryPoolSetup<TContract>
    {
        private readonly Stack<TContract> inactiveItems = new Stack<TContract>();
        private Func<TContract> factory;

        void IMemoryPoolSetup<TContract>.Setup(MemoryPoolSettings settings, Func<TContract> factory)
        {
            this.factory = factory;
            while (settings.InitialSize > inactiveItems.Count)
            {
                inactiveItems.Push(AllocNew());
            }
        }

        public void Despawn(TContract item)
        {
            if (inactiveItems.Contains(item))
            {
                throw new ZenjectException(string.Format("An item was returned twice to the pool '{0}'.", ZenUtil.TypeName(GetType())));
            }

            inactiveItems.Push(item);
            OnDespawned(item);
        }

        protected TContract GetInternal()
        {
            TContract item = inactiveItems.Count == 0 ? AllocNew() : inactiveItems.Pop();
            OnSpawned(item);
            return item;
        }

        private TContract AllocNew()
        {
            if (factory == null)
            {
                throw new ZenjectException(string.Format("The pool '{0}' was not made by a container (bind it with BindMemoryPool).", ZenUtil.TypeName(GetType())));
            }

            TContract item = factory();
            if (item == null)
            {
                throw new ZenjectException(string.Format("The pool '{0}' made a null item.", ZenUtil.TypeName(GetType())));
            }

            OnCreated(item);
            return item;
        }

        protected virtual void OnCreated(TContract item)
        {
        }

        // before Reinitialize
        protected virtual void OnSpawned(TContract item)
        {
        }

        protected virtual void OnDespawned(TContract item)
        {
        }
    }

    public class MemoryPool<TParam1, TValue> : MemoryPoolBase<TValue>
    {
        public TValue Spawn(TParam1 param1)
        {
            TValue item = GetInternal();
            Reinitialize(param1, item);
            return item;
        }

        protected virtual void Reinitialize(TParam1 param1, TValue item)
        {
        }
    }

    // inactive in the pool, active when spawned, put back under their first parent when despawned
    internal sealed class MonoPoolItems
    {
        private Transform originalParent;
        private bool hasOriginalParent;

        public void OnCreated(Component item)
        {
            item.gameObject.SetActive(false);
            if (!hasOriginalParent)
            {
                originalParent = item.transform.parent;
                hasOriginalParent = true;
            }
        }

        public void OnSpawned(Component item)
        {
            item.gameObject.SetActive(true);
        }

        public void OnDespawned(Component item)
        {
            item.gameObject.SetActive(false);
            if (item.transform.parent != originalParent)
            {
                item.transform.SetParent(originalParent, false);
            }
        }
    }

    public class MonoMemoryPool<TParam1, TValue> : MemoryPool<TParam1, TValue> where TValue : Component
    {
        private readonly MonoPoolItems items = new MonoPoolItems();

        protected override void OnCreated(TValue item) { items.OnCreated(item); }

        protected override void OnSpawned(TValue item) { items.OnSpawned(item); }

        protected override void OnDespawned(TValue item) { items.OnDespawned(item); }
    }

    #endregion

    #region Binders

    internal sealed class MemoryPoolBindInfo
    {
        public readonly MemoryPoolSettings Settings = new MemoryPoolSettings();
        public readonly CreationInfo Item = new CreationInfo();
    }

    public class TransformConditionCopyNonLazyBinder : ConditionCopyNonLazyBinder
    {
        internal TransformConditionCopyNonLazyBinder(BindInfo bindInfo, CreationInfo item) : base(bindInfo)
        {
            Item = item;
        }

        internal CreationInfo Item { get; private set; }

        public ConditionCopyNonLazyBinder UnderTransformGroup(string groupName)
        {
            Item.TransformGroup = groupName;
            return this;
        }
    }

    /// <summary>
    /// Zenject's binder offers WithGameObjectName; this one does not.
    /// </summary>
    public class NameTransformConditionCopyNonLazyBinder : TransformConditionCopyNonLazyBinder
    {
        internal NameTransformConditionCopyNonLazyBinder(BindInfo bindInfo, CreationInfo item) : base(bindInfo, item)
        {
        }
    }

    // default: FromNew
    public class FactoryFromBinder<TContract> : ConditionCopyNonLazyBinder
    {
        internal FactoryFromBinder(BindInfo bindInfo, MemoryPoolBindInfo poolInfo) : base(bindInfo)
        {
            PoolInfo = poolInfo;
        }

        internal MemoryPoolBindInfo PoolInfo { get; private set; }

        public NameTransformConditionCopyNonLazyBinder FromComponentInNewPrefab(UObject prefab)
        {
            if (prefab == null)
            {
                throw new ZenjectException(string.Format("FromComponentInNewPrefab was given a null prefab for the pool of '{0}'.", ZenUtil.TypeName(typeof(TContract))));
            }

            PoolInfo.Item.Kind = FromKind.ComponentInNewPrefab;
            PoolInfo.Item.Prefab = prefab;
            return new NameTransformConditionCopyNonLazyBinder(BindInfo, PoolInfo.Item);
        }
    }

    /// <summary>
    /// Zenject's binder offers ExpandByOneAtATime and ExpandByDoubling; this one has neither.
    /// </summary>
    public class MemoryPoolExpandBinder<TContract> : FactoryFromBinder<TContract>
    {
        internal MemoryPoolExpandBinder(BindInfo bindInfo, MemoryPoolBindInfo poolInfo) : base(bindInfo, poolInfo)
        {
        }
    }

    /// <summary>
    /// Zenject's binder offers WithMaxSize; this one does not, so nothing caps a pool's size.
    /// </summary>
    public class MemoryPoolMaxSizeBinder<TContract> : MemoryPoolExpandBinder<TContract>
    {
        internal MemoryPoolMaxSizeBinder(BindInfo bindInfo, MemoryPoolBindInfo poolInfo) : base(bindInfo, poolInfo)
        {
        }
    }

    public class MemoryPoolInitialSizeMaxSizeBinder<TContract> : MemoryPoolMaxSizeBinder<TContract>
    {
        internal MemoryPoolInitialSizeMaxSizeBinder(BindInfo bindInfo, MemoryPoolBindInfo poolInfo) : base(bindInfo, poolInfo)
        {
        }

        public MemoryPoolMaxSizeBinder<TContract> WithInitialSize(int size)
        {
            PoolInfo.Settings.InitialSize = size;
            return this;
        }
    }

    /// <summary>
    /// Zenject's binder offers WithId; this one does not.
    /// </summary>
    public class MemoryPoolIdInitialSizeMaxSizeBinder<TContract> : MemoryPoolInitialSizeMaxSizeBinder<TContract>
    {
        internal MemoryPoolIdInitialSizeMaxSizeBinder(BindInfo bindInfo, MemoryPoolBindInfo poolInfo) : base(bindInfo, poolInfo)
        {
        }
    }

    #endregion
}
