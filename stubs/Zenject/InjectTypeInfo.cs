// Replacement for the Zenject dependency-injection library (not Zenject's source).
// What reflection finds to inject in a type (kept per type): the constructor and its parameters, the
// [Inject] fields and properties of any access up the class chain (base class first), then the [Inject]
// methods (base class first; an overridden method is called once).

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    internal sealed class InjectableInfo
    {
        public Type MemberType;
        public string Name;
        public object Id;
        public bool Optional;
        public bool HasDefaultValue;
        public object DefaultValue;
        public Action<object, object> Setter;

        public static InjectableInfo ForMember(Type memberType, string name, InjectAttributeBase attribute, Action<object, object> setter)
        {
            return new InjectableInfo { MemberType = memberType, Name = name, Id = attribute.Id, Optional = attribute.Optional, Setter = setter };
        }

        public static InjectableInfo ForParameter(ParameterInfo parameter)
        {
            InjectAttributeBase attribute = parameter.GetCustomAttributes(typeof(InjectAttributeBase), true).Cast<InjectAttributeBase>().FirstOrDefault();
            return new InjectableInfo
            {
                MemberType = parameter.ParameterType,
                Name = parameter.Name,
                Id = attribute?.Id,
                Optional = attribute != null && attribute.Optional,
                HasDefaultValue = parameter.HasDefaultValue,
                DefaultValue = parameter.HasDefaultValue ? parameter.DefaultValue : null,
            };
        }
    }

    internal sealed class InjectMethodInfo
    {
        public MethodInfo Method;
        public InjectableInfo[] Parameters;
    }

    internal sealed class InjectTypeInfo
    {
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly ConcurrentDictionary<Type, InjectTypeInfo> cache = new ConcurrentDictionary<Type, InjectTypeInfo>();

        public Type Type;
        public ConstructorInfo Constructor;
        public InjectableInfo[] ConstructorParameters = new InjectableInfo[0];
        public readonly List<InjectableInfo> Members = new List<InjectableInfo>();
        public readonly List<InjectMethodInfo> Methods = new List<InjectMethodInfo>();

        public static InjectTypeInfo Get(Type type)
        {
            return cache.GetOrAdd(type, Analyze);
        }

        private static InjectTypeInfo Analyze(Type type)
        {
            var info = new InjectTypeInfo { Type = type };

            if (!type.IsAbstract && !type.IsInterface)
            {
                info.Constructor = ChooseConstructor(type);
                if (info.Constructor != null)
                {
                    info.ConstructorParameters = info.Constructor.GetParameters().Select(InjectableInfo.ForParameter).ToArray();
                }
            }

            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }

            var methodsByBase = new Dictionary<MethodInfo, InjectMethodInfo>();

            foreach (Type t in chain)
            {
                if (IsEngineType(t))
                {
                    continue;
                }

                foreach (FieldInfo field in t.GetFields(DeclaredInstance))
                {
                    InjectAttributeBase attribute = field.GetCustomAttribute<InjectAttributeBase>(true);
                    if (attribute == null)
                    {
                        continue;
                    }

                    FieldInfo f = field;
                    info.Members.Add(InjectableInfo.ForMember(field.FieldType, field.Name, attribute, (target, value) => f.SetValue(target, value)));
                }

                foreach (PropertyInfo property in t.GetProperties(DeclaredInstance))
                {
                    InjectAttributeBase attribute = property.GetCustomAttribute<InjectAttributeBase>(true);
                    if (attribute == null)
                    {
                        continue;
                    }

                    Action<object, object> setter = null;
                    MethodInfo setMethod = property.GetSetMethod(true);
                    if (setMethod != null)
                    {
                        setter = (target, value) => setMethod.Invoke(target, new[] { value });
                    }
                    else
                    {
                        FieldInfo backing = t.GetField("<" + property.Name + ">k__BackingField", DeclaredInstance);
                        if (backing == null)
                        {
                            throw new ZenjectException(string.Format("Cannot inject the property '{0}' of '{1}': it has no setter.", property.Name, t.FullName));
                        }

                        setter = (target, value) => backing.SetValue(target, value);
                    }

                    info.Members.Add(InjectableInfo.ForMember(property.PropertyType, property.Name, attribute, setter));
                }

                foreach (MethodInfo method in t.GetMethods(DeclaredInstance))
                {
                    if (method.GetCustomAttribute<InjectAttributeBase>(true) == null)
                    {
                        continue;
                    }

                    if (method.IsGenericMethodDefinition)
                    {
                        throw new ZenjectException(string.Format("Cannot inject the generic method '{0}' of '{1}'.", method.Name, t.FullName));
                    }

                    // An override replaces the parameters' attributes of the method it overrides, and the
                    // method is called once (virtual dispatch reaches the override).
                    MethodInfo baseDefinition = method.GetBaseDefinition();
                    var methodInfo = new InjectMethodInfo
                    {
                        Method = method,
                        Parameters = method.GetParameters().Select(InjectableInfo.ForParameter).ToArray(),
                    };

                    InjectMethodInfo existing;
                    if (methodsByBase.TryGetValue(baseDefinition, out existing))
                    {
                        existing.Method = method;
                        existing.Parameters = methodInfo.Parameters;
                    }
                    else
                    {
                        methodsByBase.Add(baseDefinition, methodInfo);
                        info.Methods.Add(methodInfo);
                    }
                }
            }

            return info;
        }

        // the [Inject] one, else the only public one, else the one with most parameters
        private static ConstructorInfo ChooseConstructor(Type type)
        {
            ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (constructors.Length == 0)
            {
                return null;
            }

            if (constructors.Length == 1)
            {
                return constructors[0];
            }

            ConstructorInfo[] marked = constructors.Where(c => c.IsDefined(typeof(InjectAttributeBase), true)).ToArray();
            if (marked.Length > 1)
            {
                throw new ZenjectException(string.Format("The type '{0}' has more than one [Inject] constructor.", type.FullName));
            }

            if (marked.Length == 1)
            {
                return marked[0];
            }

            ConstructorInfo[] publicOnes = constructors.Where(c => c.IsPublic).ToArray();
            if (publicOnes.Length == 1)
            {
                return publicOnes[0];
            }

            IEnumerable<ConstructorInfo> candidates = publicOnes.Length > 0 ? publicOnes : constructors;
            return candidates.OrderByDescending(c => c.GetParameters().Length).First();
        }

        internal static bool IsEngineType(Type type)
        {
            string ns = type.Namespace;
            return ns != null && (ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal));
        }
    }
}
