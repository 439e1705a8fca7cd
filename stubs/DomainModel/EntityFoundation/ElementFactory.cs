// Stand-in for the host application's model elements: not part of this project.
// One generic in-memory implementation of every domain interface, made at run time with Castle DynamicProxy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>Makes in-memory elements of any domain interface.</summary>
    public static class ElementFactory
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public static T Create<T>() where T : class
        {
            return (T)Create(typeof(T));
        }

        public static object Create(Type elementType)
        {
            return ModelElements.Add(Generator.CreateInterfaceProxyWithoutTarget(elementType, new ElementInterceptor()));
        }

        /// <summary>Makes an element of the given type owned by <paramref name="owner"/>; a non-element type gives its default.</summary>
        public static T CreateOwned<T>(IBaseElement owner)
        {
            return typeof(T).IsInterface ? (T)CreateOwned(typeof(T), owner) : default(T);
        }

        private static object CreateOwned(Type elementType, IBaseElement owner)
        {
            object element = Create(elementType);
            if (element is IBaseElement baseElement)
            {
                baseElement.Owner = owner;
            }

            return element;
        }

        private sealed class ElementInterceptor : IInterceptor
        {
            private static readonly Type[] ValueDescriptors =
                { typeof(IPropertyDescriptor<>), typeof(IARPropertyDescriptor<>), typeof(ICreateablePropertyDescriptor<>), typeof(IPrimitiveDescriptor<>) };

            private static readonly Type[] ListDescriptors =
                { typeof(IARListDescriptor<>), typeof(ICreateableListDescriptor<>), typeof(IList<>), typeof(ICollection<>), typeof(IEnumerable<>),
                  typeof(torneTec.SystemDesk.Entities.EntityFoundation.Core.ICreateableListDescriptor<>) };

            private readonly Dictionary<string, object> values = new Dictionary<string, object>();

            /// <summary>What CreateOrGetX(item) made, per X and item (e.g. the com spec of a port for one data element).</summary>
            private readonly List<Tuple<string, object, object>> madeFor = new List<Tuple<string, object, object>>();

            public void Intercept(IInvocation invocation)
            {
                string name = invocation.Method.Name;
                Type returnType = invocation.Method.ReturnType;
                if (invocation.Method.IsSpecialName && name.StartsWith("get_", StringComparison.Ordinal) && invocation.Arguments.Length == 0)
                {
                    invocation.ReturnValue = Get(invocation.Proxy, name.Substring(4), returnType);
                }
                else if (invocation.Method.IsSpecialName && name.StartsWith("set_", StringComparison.Ordinal) && invocation.Arguments.Length == 1)
                {
                    values[name.Substring(4)] = invocation.Arguments[0];
                }
                else if (name == "Delete" && invocation.Arguments.Length == 0)
                {
                    Delete(invocation.Proxy);
                }
                else if (name.StartsWith("CreateOrGet", StringComparison.Ordinal) && invocation.Arguments.Length == 0)
                {
                    invocation.ReturnValue = CreateOrGet(invocation.Proxy, name.Substring("CreateOrGet".Length), returnType);
                }
                else if (name.StartsWith("TrySet", StringComparison.Ordinal) && invocation.Arguments.Length == 1
                         && Get(invocation.Proxy, name.Substring("TrySet".Length), FindProperty(invocation.Proxy, name.Substring("TrySet".Length))?.PropertyType ?? typeof(void)) is ISingleValueDescriptor single)
                {
                    single.Set(invocation.Arguments[0]);
                    invocation.ReturnValue = DefaultOf(returnType);
                }
                else if (!invocation.Method.IsSpecialName && name.StartsWith("Get", StringComparison.Ordinal) && invocation.Arguments.Length == 0
                         && values.TryGetValue(name.Substring("Get".Length), out object made) && returnType.IsInstanceOfType(made))
                {
                    invocation.ReturnValue = made;
                }
                else if (name.StartsWith("TrySet", StringComparison.Ordinal) && invocation.Arguments.Length == 1
                         && FindProperty(invocation.Proxy, name.Substring("TrySet".Length)) == null)
                {
                    // No property X to hold it: the element keeps the X it is given, and GetX() returns it.
                    values[name.Substring("TrySet".Length)] = invocation.Arguments[0];
                    invocation.ReturnValue = DefaultOf(returnType);
                }
                else if (name.StartsWith("CreateOrGet", StringComparison.Ordinal) && invocation.Arguments.Length == 1 && returnType.IsInterface)
                {
                    invocation.ReturnValue = CreateOrGetFor(invocation.Proxy, name.Substring("CreateOrGet".Length), invocation.Arguments[0], returnType);
                }
                else if (!invocation.Method.IsSpecialName && name.StartsWith("Get", StringComparison.Ordinal) && invocation.Arguments.Length == 1)
                {
                    invocation.ReturnValue = MadeFor(name.Substring("Get".Length), invocation.Arguments[0], returnType) ?? DefaultOf(returnType);
                }
                else
                {
                    invocation.ReturnValue = DefaultOf(returnType);
                }
            }

            private object Get(object proxy, string property, Type type)
            {
                if (values.TryGetValue(property, out object value))
                {
                    return value;
                }

                value = MakeDescriptor(proxy, type);
                if (value == null && property == "SdId" && type == typeof(Guid))
                {
                    value = Guid.NewGuid();
                }

                if (value == null)
                {
                    return DefaultOf(type);
                }

                values[property] = value;
                return value;
            }

            private static object MakeDescriptor(object proxy, Type type)
            {
                if (!type.IsGenericType || type.GetGenericArguments().Length != 1)
                {
                    return null;
                }

                Type definition = type.GetGenericTypeDefinition();
                Type itemType = type.GetGenericArguments()[0];
                Type descriptorType = ValueDescriptors.Contains(definition) ? typeof(PropertyDescriptor<>)
                    : ListDescriptors.Contains(definition) ? typeof(ListDescriptor<>)
                    : type.IsAssignableFrom(typeof(PropertyDescriptor<>).MakeGenericType(itemType)) ? typeof(PropertyDescriptor<>) : null;
                return descriptorType == null ? null : Activator.CreateInstance(descriptorType.MakeGenericType(itemType), proxy as IBaseElement);
            }

            private object CreateOrGet(object proxy, string property, Type type)
            {
                object descriptor = Get(proxy, property, FindProperty(proxy, property)?.PropertyType ?? type);
                if (!(descriptor is ISingleValueDescriptor single))
                {
                    if (descriptor == null && type.IsInterface && FindProperty(proxy, property) == null)
                    {
                        // No property X to hold it: the element keeps the X it makes, and GetX() returns it.
                        descriptor = CreateOwned(type, proxy as IBaseElement);
                        values[property] = descriptor;
                    }

                    return descriptor ?? DefaultOf(type);
                }

                return single.BoxedValue ?? single.SetNewValue();
            }

            /// <summary>CreateOrGetX(item): the X made for the item before, else a new X owned by this element.</summary>
            private object CreateOrGetFor(object proxy, string kind, object item, Type type)
            {
                object made = madeFor.FirstOrDefault(entry => entry.Item1 == kind && ReferenceEquals(entry.Item2, item))?.Item3;
                if (made == null)
                {
                    made = CreateOwned(type, proxy as IBaseElement);
                    madeFor.Add(Tuple.Create(kind, item, made));
                }

                return made;
            }

            /// <summary>GetX(item): what CreateOrGetX(item), or CreateOrGet...X(item) (a kind of X), made for the item.</summary>
            private object MadeFor(string kind, object item, Type type)
            {
                return madeFor.Where(entry => ReferenceEquals(entry.Item2, item) && entry.Item1.EndsWith(kind, StringComparison.Ordinal) && type.IsInstanceOfType(entry.Item3))
                    .OrderBy(entry => entry.Item1 == kind ? 0 : 1).Select(entry => entry.Item3).FirstOrDefault();
            }

            private static System.Reflection.PropertyInfo FindProperty(object proxy, string property)
            {
                return proxy.GetType().GetInterfaces().Select(i => i.GetProperty(property)).FirstOrDefault(p => p != null);
            }

            /// <summary>Removes the element from the lists of its owner and clears the owner's values that hold it.</summary>
            private void Delete(object proxy)
            {
                if (!(values.TryGetValue("Owner", out object owner) && owner is IProxyTargetAccessor accessor))
                {
                    return;
                }

                foreach (ElementInterceptor ownerInterceptor in accessor.GetInterceptors().OfType<ElementInterceptor>())
                {
                    ownerInterceptor.madeFor.RemoveAll(entry => ReferenceEquals(entry.Item3, proxy));
                    foreach (object held in ownerInterceptor.values.Values.ToList())
                    {
                        if (held is IList list && list.Contains(proxy))
                        {
                            list.Remove(proxy);
                        }
                        else if (held is ISingleValueDescriptor single && ReferenceEquals(single.BoxedValue, proxy))
                        {
                            single.Clear();
                        }
                    }
                }
            }

            private static object DefaultOf(Type type)
            {
                if (type == typeof(void))
                {
                    return null;
                }

                if (type == typeof(ElementCheckResult))
                {
                    return ElementCheckResult.Empty;
                }

                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
