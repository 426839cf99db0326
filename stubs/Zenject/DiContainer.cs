// Replacement for the Zenject dependency-injection library (not Zenject's source).
// DiContainer: bindings, resolution (local bindings first, then the parent containers), instantiation with
// constructor injection, injection into fields, properties and methods, prefabs and components, and the
// queue of objects waiting for injection (an object that is handed out before its turn is injected first).

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UObject = UnityEngine.Object;

namespace Zenject
{
    /// <summary>
    /// Unlike Zenject's InjectContext, this one has no ParentContext. A binding condition therefore
    /// sees only the object being injected, not the chain of objects that led to it.
    /// </summary>
    public class InjectContext
    {
        public InjectContext()
        {
        }

        public InjectContext(DiContainer container, Type memberType) : this(container, memberType, null)
        {
        }

        public InjectContext(DiContainer container, Type memberType, object identifier) : this(container, memberType, identifier, false)
        {
        }

        public InjectContext(DiContainer container, Type memberType, object identifier, bool optional)
        {
            Container = container;
            MemberType = memberType;
            Identifier = identifier;
            Optional = optional;
        }

        public DiContainer Container { get; set; }

        public Type MemberType { get; set; }

        // null: unnamed
        public object Identifier { get; set; }

        public bool Optional { get; set; }

        public InjectSources SourceType { get; set; }

        // null when resolved directly
        public Type ObjectType { get; set; }

        // null for constructor parameters
        public object ObjectInstance { get; set; }

        public string MemberName { get; set; }

        internal InjectContext With(Type memberType)
        {
            var copy = (InjectContext)MemberwiseClone();
            copy.MemberType = memberType;
            return copy;
        }
    }

    public class DiContainer
    {
        #region Fields

        private static readonly Dictionary<object, DiContainer> pendingInjections = new Dictionary<object, DiContainer>(ReferenceEqualityComparer.Instance);

        private readonly List<DiContainer> parents;
        private readonly List<BindInfo> bindings = new List<BindInfo>();
        private readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();
        private readonly HashSet<object> underConstruction = new HashSet<object>();
        private readonly List<object> injectQueue = new List<object>();
        private readonly Dictionary<string, Transform> transformGroups = new Dictionary<string, Transform>();
        private Transform defaultParent;
        private bool hasDefaultParent;
        private bool rootsResolved;
        private int depth;

        #endregion

        #region Construction

        public DiContainer() : this(Enumerable.Empty<DiContainer>())
        {
        }

        public DiContainer(IEnumerable<DiContainer> parentContainers)
        {
            parents = (parentContainers ?? Enumerable.Empty<DiContainer>()).Where(p => p != null).Distinct().ToList();
            Bind(typeof(DiContainer)).FromInstance(this);
        }

        #endregion

        #region Properties

        // inherited from the parents when never set; the ProjectContext sets its own transform, a SceneContext null (the
        // scene's root)
        public Transform DefaultParent
        {
            get { return InheritedDefaultParent; }
            set
            {
                defaultParent = value;
                hasDefaultParent = true;
            }
        }

        // null for a container made by hand
        public Context Context { get; internal set; }

        private Transform InheritedDefaultParent
        {
            get
            {
                if (hasDefaultParent)
                {
                    return defaultParent;
                }

                foreach (DiContainer parent in parents)
                {
                    Transform p = parent.InheritedDefaultParent;
                    if (p != null)
                    {
                        return p;
                    }
                }

                return null;
            }
        }

        private Context EffectiveContext
        {
            get
            {
                foreach (List<DiContainer> level in Levels())
                {
                    foreach (DiContainer c in level)
                    {
                        if (!ReferenceEquals(c.Context, null) && c.Context != null)
                        {
                            return c.Context;
                        }
                    }
                }

                return null;
            }
        }

        #endregion

        #region Binding

        public ConcreteIdBinderGeneric<TContract> Bind<TContract>()
        {
            return new ConcreteIdBinderGeneric<TContract>(StartBinding(new[] { typeof(TContract) }));
        }

        public ConcreteIdBinderNonGeneric Bind(params Type[] contractTypes)
        {
            return Bind((IEnumerable<Type>)contractTypes);
        }

        public ConcreteIdBinderNonGeneric Bind(IEnumerable<Type> contractTypes)
        {
            List<Type> contracts = contractTypes.ToList();
            if (contracts.Count == 0)
            {
                throw new ZenjectException("Bind was given no contract type.");
            }

            return new ConcreteIdBinderNonGeneric(StartBinding(contracts));
        }

        public FromBinderNonGeneric BindInterfacesAndSelfTo<T>()
        {
            return BindInterfacesAndSelfTo(typeof(T));
        }

        public FromBinderNonGeneric BindInterfacesAndSelfTo(Type type)
        {
            BindInfo info = StartBinding(type.GetInterfaces().Concat(new[] { type }));
            info.ToTypes.Add(type);
            return new FromBinderNonGeneric(info);
        }

        // to its static type
        public IdScopeArgConditionCopyNonLazyBinder BindInstance<TContract>(TContract instance)
        {
            BindInfo info = StartBinding(new[] { typeof(TContract) });
            info.Creation.Kind = FromKind.Instance;
            info.Creation.Instance = instance;
            return new IdScopeArgConditionCopyNonLazyBinder(info);
        }

        // the pool is created once per binding
        public MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract> BindMemoryPool<TItemContract, TPool>()
            where TPool : IMemoryPool
        {
            BindInfo info = StartBinding(new[] { typeof(TPool) });
            info.ToTypes.Add(typeof(TPool));
            var poolInfo = new MemoryPoolBindInfo();
            info.Creation.Kind = FromKind.Custom;
            info.Creation.Custom = (container, context, concreteType) => container.CreateMemoryPool<TItemContract>(concreteType, poolInfo);
            info.Scope = ScopeKind.Cached;
            return new MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract>(info, poolInfo);
        }

        internal BindInfo StartBinding(IEnumerable<Type> contractTypes)
        {
            var info = new BindInfo(this, contractTypes);
            bindings.Add(info);
            return info;
        }

        // resolved at once after the roots were resolved
        internal void OnNonLazy(BindInfo info)
        {
            if (rootsResolved)
            {
                ResolveBindingRoots(info);
            }
        }

        #endregion

        #region Unbinding

        public bool Unbind<TContract>()
        {
            return UnbindId(typeof(TContract), null);
        }

        public bool UnbindId<TContract>(object identifier)
        {
            return UnbindId(typeof(TContract), identifier);
        }

        public bool UnbindId(Type contractType, object identifier)
        {
            bool removed = false;
            foreach (BindInfo info in bindings.ToList())
            {
                if (!Equals(info.Identifier, identifier) || !info.ContractTypes.Contains(contractType))
                {
                    continue;
                }

                info.ContractTypes.Remove(contractType);
                if (info.ContractTypes.Count == 0)
                {
                    bindings.Remove(info);
                }

                removed = true;
            }

            return removed;
        }

        #endregion

        #region Resolving

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public object Resolve(Type contractType)
        {
            return Resolve(new InjectContext(this, contractType));
        }

        // throws when there is none (unless optional: null) or more than one
        public object Resolve(InjectContext context)
        {
            object value;
            TryResolveInternal(context, out value);
            return value;
        }

        // still throws when more than one binding matches
        public TContract TryResolve<TContract>() where TContract : class
        {
            return (TContract)TryResolve(typeof(TContract));
        }

        public object TryResolve(Type contractType)
        {
            return Resolve(new InjectContext(this, contractType, null, true));
        }

        public TContract TryResolveId<TContract>(object identifier) where TContract : class
        {
            return (TContract)TryResolveId(typeof(TContract), identifier);
        }

        public object TryResolveId(Type contractType, object identifier)
        {
            return Resolve(new InjectContext(this, contractType, identifier, true));
        }

        public IEnumerable<object> ResolveAll(InjectContext context)
        {
            context.Container = context.Container ?? this;
            return FindMatches(context, true).Select(m => m.Info.Container.GetInstance(m, context)).ToList();
        }

        // once each, in binding order (what a context's lifecycle runs)
        internal List<T> ResolveLocalUnique<T>()
        {
            var context = new InjectContext(this, typeof(T)) { SourceType = InjectSources.Local };
            var result = new List<T>();
            var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (object instance in ResolveAll(context))
            {
                if (instance != null && seen.Add(instance))
                {
                    result.Add((T)instance);
                }
            }

            return result;
        }

        private bool TryResolveInternal(InjectContext context, out object value)
        {
            context.Container = context.Container ?? this;
            List<Match> matches = FindMatches(context, false);

            if (matches.Count == 0)
            {
                Type elementType = CollectionElementType(context.MemberType);
                if (elementType != null)
                {
                    value = MakeCollection(context.MemberType, elementType, ResolveAll(context.With(elementType)));
                    return true;
                }

                if (context.Optional)
                {
                    value = null;
                    return false;
                }

                throw new ZenjectException(string.Format("Unable to resolve {0}{1}.", Describe(context), DescribeTarget(context)));
            }

            if (matches.Count > 1)
            {
                throw new ZenjectException(string.Format("Found {0} bindings for {1}{2} where one was expected.", matches.Count, Describe(context), DescribeTarget(context)));
            }

            value = matches[0].Info.Container.GetInstance(matches[0], context);
            return true;
        }

        private List<List<DiContainer>> Levels()
        {
            var levels = new List<List<DiContainer>>();
            var seen = new HashSet<DiContainer>();
            var level = new List<DiContainer> { this };
            seen.Add(this);
            while (level.Count > 0)
            {
                levels.Add(level);
                var next = new List<DiContainer>();
                foreach (DiContainer c in level)
                {
                    foreach (DiContainer p in c.parents)
                    {
                        if (seen.Add(p))
                        {
                            next.Add(p);
                        }
                    }
                }

                level = next;
            }

            return levels;
        }

        private List<Match> FindMatches(InjectContext context, bool all)
        {
            List<List<DiContainer>> levels = Levels();
            // Any SourceType other than Local searches this container first and then its parents,
            // level by level. In Zenject, Parent and AnyParent skip this container and look only
            // in the parents; this stub does not make that distinction.
            int last = context.SourceType == InjectSources.Local ? 0 : levels.Count - 1;

            var result = new List<Match>();
            for (int i = 0; i <= last; i++)
            {
                foreach (DiContainer c in levels[i])
                {
                    c.AddLocalMatches(context, result);
                }

                if (!all && result.Count > 0)
                {
                    break;
                }
            }

            return result;
        }

        private void AddLocalMatches(InjectContext context, List<Match> result)
        {
            foreach (BindInfo info in bindings)
            {
                if (!info.ContractTypes.Contains(context.MemberType) || !Equals(info.Identifier, context.Identifier))
                {
                    continue;
                }

                bool conditionsMet = true;
                foreach (Func<InjectContext, bool> condition in info.Conditions)
                {
                    if (!condition(context))
                    {
                        conditionsMet = false;
                        break;
                    }
                }

                if (!conditionsMet)
                {
                    continue;
                }

                foreach (Type concrete in ConcreteTypes(info, context.MemberType))
                {
                    result.Add(new Match(info, concrete));
                }
            }
        }

        private static IEnumerable<Type> ConcreteTypes(BindInfo info, Type contractType)
        {
            if (info.Creation.Kind == FromKind.Instance)
            {
                return new[] { info.Creation.Instance != null ? info.Creation.Instance.GetType() : contractType };
            }

            if (info.ToTypes.Count == 0)
            {
                return new[] { contractType };
            }

            return info.ToTypes.Where(contractType.IsAssignableFrom);
        }

        // runs on the container that owns the binding
        private object GetInstance(Match match, InjectContext context)
        {
            BindInfo info = match.Info;
            object instance;

            if (info.Creation.Kind == FromKind.Instance)
            {
                instance = info.Creation.Instance;
            }
            else
            {
                switch (info.Scope)
                {
                    case ScopeKind.Single:
                    {
                        Type key = match.Concrete;
                        if (!singletons.TryGetValue(key, out instance))
                        {
                            instance = CreateGuarded(key, info, match.Concrete, context, o => singletons[key] = o);
                            singletons[key] = instance;
                        }

                        break;
                    }

                    case ScopeKind.Cached:
                    {
                        if (!info.Cache.TryGetValue(match.Concrete, out instance))
                        {
                            var key = Tuple.Create(info, match.Concrete);
                            instance = CreateGuarded(key, info, match.Concrete, context, o => info.Cache[match.Concrete] = o);
                            info.Cache[match.Concrete] = instance;
                        }

                        break;
                    }

                    default:
                        if (depth > 200)
                        {
                            throw new ZenjectException(string.Format("Circular dependency while creating '{0}' (transient).", TypeName(match.Concrete)));
                        }

                        depth++;
                        try
                        {
                            instance = Create(info.Creation, match.Concrete, context, null);
                        }
                        finally
                        {
                            depth--;
                        }

                        break;
                }
            }

            InjectIfPending(instance);
            return instance;
        }

        private object CreateGuarded(object key, BindInfo info, Type concrete, InjectContext context, Action<object> onConstructed)
        {
            if (!underConstruction.Add(key))
            {
                throw new ZenjectException(string.Format("Circular dependency: '{0}' needs itself while it is being constructed{1}.", TypeName(concrete), DescribeTarget(context)));
            }

            try
            {
                return Create(info.Creation, concrete, context, onConstructed);
            }
            finally
            {
                underConstruction.Remove(key);
            }
        }

        internal object Create(CreationInfo creation, Type concrete, InjectContext context, Action<object> onConstructed)
        {
            switch (creation.Kind)
            {
                case FromKind.Instance:
                    return creation.Instance;

                case FromKind.New:
                    return InstantiateInternal(concrete, null, onConstructed);

                case FromKind.ComponentInNewPrefab:
                {
                    Component component;
                    InstantiatePrefabInternal(creation.Prefab, creation.TransformGroup != null ? GetTransformGroup(creation.TransformGroup) : null, null, concrete, null, out component);
                    return component;
                }

                case FromKind.Custom:
                    return creation.Custom(this, context, concrete);

                default:
                    throw new ZenjectException("Unknown binding kind " + creation.Kind);
            }
        }

        public void ResolveRoots()
        {
            foreach (BindInfo info in bindings.Where(b => b.NonLazy).ToList())
            {
                ResolveBindingRoots(info);
            }

            FlushInjectQueue();
            rootsResolved = true;
        }

        private void ResolveBindingRoots(BindInfo info)
        {
            if (info.ContractTypes.Count == 0)
            {
                return;
            }

            if (info.Creation.Kind == FromKind.Instance)
            {
                InjectIfPending(info.Creation.Instance);
                return;
            }

            IEnumerable<Type> concretes = info.ToTypes.Count > 0 ? (IEnumerable<Type>)info.ToTypes : new[] { info.ContractTypes[0] };
            foreach (Type concrete in concretes.ToList())
            {
                Type contract = info.ContractTypes.FirstOrDefault(c => c.IsAssignableFrom(concrete)) ?? info.ContractTypes[0];
                GetInstance(new Match(info, concrete), new InjectContext(this, contract, info.Identifier));
            }
        }

        #endregion

        #region Injection

        public void Inject(object injectable)
        {
            Inject(injectable, null);
        }

        public void Inject(object injectable, IEnumerable<object> extraArgs)
        {
            if (injectable == null)
            {
                throw new ZenjectException("Inject was given null.");
            }

            pendingInjections.Remove(injectable);
            InjectMembers(injectable, injectable.GetType(), new ArgList(extraArgs));
        }

        // inactive included, children first
        public void InjectGameObject(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in ZenUtil.GetInjectableMonoBehaviours(gameObject))
            {
                Inject(behaviour);
            }
        }

        // injected when this container resolves its roots, or earlier when it is handed out
        public void QueueForInject(object instance)
        {
            if (instance == null || pendingInjections.ContainsKey(instance))
            {
                return;
            }

            pendingInjections.Add(instance, this);
            injectQueue.Add(instance);
            if (rootsResolved)
            {
                FlushInjectQueue();
            }
        }

        public void FlushInjectQueue()
        {
            for (int i = 0; i < injectQueue.Count; i++)
            {
                InjectIfPending(injectQueue[i]);
            }

            injectQueue.Clear();
        }

        private static void InjectIfPending(object instance)
        {
            DiContainer container;
            if (instance != null && pendingInjections.TryGetValue(instance, out container))
            {
                pendingInjections.Remove(instance);
                container.InjectMembers(instance, instance.GetType(), new ArgList(null));
            }
        }

        private void InjectMembers(object target, Type type, ArgList args)
        {
            InjectTypeInfo info = InjectTypeInfo.Get(type);

            foreach (InjectableInfo member in info.Members)
            {
                object value;
                if (ResolveInjectable(member, type, target, args, out value))
                {
                    member.Setter(target, value);
                }
            }

            foreach (InjectMethodInfo method in info.Methods)
            {
                object[] values = method.Parameters.Select(p =>
                {
                    object value;
                    ResolveInjectable(p, type, target, args, out value);
                    return value;
                }).ToArray();

                Invoke(() => method.Method.Invoke(target, values));
            }
        }

        // a matching extra argument, else a binding (a List/array without a binding of its own collects all bindings of its
        // element type); false when optional and not found (the value is then the parameter's default)
        private bool ResolveInjectable(InjectableInfo injectable, Type objectType, object objectInstance, ArgList args, out object value)
        {
            if (args.TryPop(injectable.MemberType, out value))
            {
                return true;
            }

            var context = new InjectContext(this, injectable.MemberType, injectable.Id, injectable.Optional || injectable.HasDefaultValue)
            {
                ObjectType = objectType,
                ObjectInstance = objectInstance,
                MemberName = injectable.Name,
            };

            if (TryResolveInternal(context, out value))
            {
                return true;
            }

            if (injectable.HasDefaultValue)
            {
                value = injectable.DefaultValue;
            }
            else
            {
                value = injectable.MemberType.IsValueType ? Activator.CreateInstance(injectable.MemberType) : null;
            }

            return false;
        }

        #endregion

        #region Instantiating

        public object Instantiate(Type concreteType)
        {
            return Instantiate(concreteType, null);
        }

        // constructor injection, then members; or a ScriptableObject
        public object Instantiate(Type concreteType, IEnumerable<object> extraArgs)
        {
            return InstantiateInternal(concreteType, extraArgs, null);
        }

        private object InstantiateInternal(Type concrete, IEnumerable<object> extraArgs, Action<object> onConstructed)
        {
            if (concrete.IsAbstract || concrete.IsInterface || concrete.ContainsGenericParameters)
            {
                throw new ZenjectException(string.Format("Cannot instantiate '{0}': it is abstract, an interface or an open generic.", TypeName(concrete)));
            }

            if (typeof(Component).IsAssignableFrom(concrete))
            {
                throw new ZenjectException(string.Format("'{0}' is a component: it is not made with new.", TypeName(concrete)));
            }

            var args = new ArgList(extraArgs);
            object instance;

            if (typeof(ScriptableObject).IsAssignableFrom(concrete))
            {
                instance = ScriptableObject.CreateInstance(concrete);
            }
            else if (typeof(UObject).IsAssignableFrom(concrete))
            {
                throw new ZenjectException(string.Format("Cannot instantiate the engine object type '{0}'.", TypeName(concrete)));
            }
            else
            {
                InjectTypeInfo info = InjectTypeInfo.Get(concrete);
                if (info.Constructor == null)
                {
                    instance = Activator.CreateInstance(concrete);
                }
                else
                {
                    object[] values = info.ConstructorParameters.Select(p =>
                    {
                        object value;
                        ResolveInjectable(p, concrete, null, args, out value);
                        return value;
                    }).ToArray();

                    instance = Invoke(() => info.Constructor.Invoke(values));
                }
            }

            if (onConstructed != null)
            {
                onConstructed(instance);
            }

            InjectMembers(instance, concrete, args);
            return instance;
        }

        private GameObject CreateEmptyGameObjectInternal(string name, Transform parent)
        {
            var gameObject = new GameObject(name);
            parent = parent ?? InheritedDefaultParent;
            if (parent != null)
            {
                gameObject.transform.SetParent(parent, false);
            }
            else
            {
                MoveToContextScene(gameObject);
            }

            return gameObject;
        }

        private GameObject InstantiatePrefabInternal(UObject prefab, Transform parent, string name, Type componentType, IEnumerable<object> extraArgs, out Component component)
        {
            GameObject prefabObject = prefab as GameObject;
            if (prefabObject == null && prefab is Component)
            {
                prefabObject = ((Component)prefab).gameObject;
            }

            if (prefabObject == null)
            {
                throw new ZenjectException(prefab == null ? "InstantiatePrefab was given a null prefab." : string.Format("'{0}' is not a prefab (a GameObject or a component).", prefab.name));
            }

            component = null;
            UnityEngine.StandIn.Runtime.BeginDeferAwake();
            try
            {
                parent = parent ?? InheritedDefaultParent;
                GameObject copy = parent != null ? UObject.Instantiate(prefabObject, parent) : UObject.Instantiate(prefabObject);
                if (name != null)
                {
                    copy.name = name;
                }

                if (parent == null)
                {
                    MoveToContextScene(copy);
                }

                if (componentType != null)
                {
                    component = copy.GetComponentInChildren(componentType, true);
                    if (component == null)
                    {
                        throw new ZenjectException(string.Format("The prefab '{0}' has no component '{1}'.", prefabObject.name, TypeName(componentType)));
                    }
                }

                foreach (MonoBehaviour behaviour in ZenUtil.GetInjectableMonoBehaviours(copy))
                {
                    Inject(behaviour, ReferenceEquals(behaviour, component) ? extraArgs : null);
                }

                if (component != null && !(component is MonoBehaviour))
                {
                    Inject(component, extraArgs);
                }

                return copy;
            }
            finally
            {
                UnityEngine.StandIn.Runtime.EndDeferAwake();
            }
        }

        // objects made by a scene container without a parent go to that scene
        private void MoveToContextScene(GameObject gameObject)
        {
            SceneContext sceneContext = EffectiveContext as SceneContext;
            if (sceneContext != null && gameObject.scene != sceneContext.gameObject.scene && sceneContext.gameObject.scene.isLoaded)
            {
                SceneManager.MoveGameObjectToScene(gameObject, sceneContext.gameObject.scene);
            }
        }

        // made when missing, under DefaultParent or at the scene's root
        internal Transform GetTransformGroup(string groupName)
        {
            Transform group;
            if (transformGroups.TryGetValue(groupName, out group) && group != null)
            {
                return group;
            }

            Transform parent = InheritedDefaultParent;
            group = null;
            if (parent != null)
            {
                for (int i = 0; i < parent.childCount && group == null; i++)
                {
                    if (parent.GetChild(i).name == groupName)
                    {
                        group = parent.GetChild(i);
                    }
                }
            }
            else
            {
                GameObject root = ContextRootObjects().FirstOrDefault(r => r != null && r.name == groupName);
                group = root != null ? root.transform : null;
            }

            if (group == null)
            {
                group = CreateEmptyGameObjectInternal(groupName, parent).transform;
            }

            transformGroups[groupName] = group;
            return group;
        }

        // FromComponentInHierarchy searches the context's own roots
        private IEnumerable<GameObject> ContextRootObjects()
        {
            Context context = EffectiveContext;
            return context != null ? context.GetRootGameObjects() : Enumerable.Empty<GameObject>();
        }

        // created, injected, then filled to its initial size
        internal object CreateMemoryPool<TItemContract>(Type poolType, MemoryPoolBindInfo poolInfo)
        {
            object pool = Instantiate(poolType);
            var setup = pool as IMemoryPoolSetup<TItemContract>;
            if (setup == null)
            {
                throw new ZenjectException(string.Format("'{0}' is not a memory pool of '{1}'.", TypeName(poolType), TypeName(typeof(TItemContract))));
            }

            var itemContext = new InjectContext(this, typeof(TItemContract)) { ObjectType = poolType, ObjectInstance = pool };
            setup.Setup(poolInfo.Settings, () => (TItemContract)Create(poolInfo.Item, typeof(TItemContract), itemContext, null));
            return pool;
        }

        #endregion

        #region Helpers

        private static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static Type CollectionElementType(Type type)
        {
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return type.GetElementType();
            }

            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                if (definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(IEnumerable<>)
                    || definition == typeof(ICollection<>) || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            return null;
        }

        private static object MakeCollection(Type collectionType, Type elementType, IEnumerable<object> items)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            foreach (object item in items)
            {
                list.Add(item);
            }

            if (collectionType.IsArray)
            {
                Array array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }

            return list;
        }

        private static string Describe(InjectContext context)
        {
            return string.Format("'{0}'{1}", TypeName(context.MemberType), context.Identifier != null ? string.Format(" with ID '{0}'", context.Identifier) : string.Empty);
        }

        private static string DescribeTarget(InjectContext context)
        {
            if (context == null || context.ObjectType == null)
            {
                return string.Empty;
            }

            return string.Format(" while injecting '{0}' of {1}", context.MemberName, ZenUtil.DescribeObject(context.ObjectInstance, context.ObjectType));
        }

        internal static string TypeName(Type type)
        {
            return ZenUtil.TypeName(type);
        }

        #endregion

        #region Nested types

        private struct Match
        {
            public readonly BindInfo Info;
            public readonly Type Concrete;

            public Match(BindInfo info, Type concrete)
            {
                Info = info;
                Concrete = concrete;
            }
        }

        // each used once, for the first member or parameter of a matching type
        private sealed class ArgList
        {
            private readonly List<object> args;

            public ArgList(IEnumerable<object> extraArgs)
            {
                args = extraArgs != null ? extraArgs.ToList() : new List<object>();
            }

            /// <summary>
            /// A null extra argument never matches, and arguments left unmatched are dropped
            /// without an error. Zenject rejects a null value when it builds an argument list and
            /// throws when an extra argument goes unused.
            /// </summary>
            public bool TryPop(Type type, out object value)
            {
                for (int i = 0; i < args.Count; i++)
                {
                    if (args[i] != null && type.IsInstanceOfType(args[i]))
                    {
                        value = args[i];
                        args.RemoveAt(i);
                        return true;
                    }
                }

                value = null;
                return false;
            }
        }

        #endregion
    }
}
