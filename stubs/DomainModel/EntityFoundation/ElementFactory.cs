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

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Type[]> PortRefKinds = new System.Collections.Concurrent.ConcurrentDictionary<Type, Type[]>();

        /// <summary>An element's ToString() is its readable text (the host's elements override it).</summary>
        private static readonly ProxyGenerationOptions Options = new ProxyGenerationOptions { BaseTypeForInterfaceProxy = typeof(Element) };

        private static readonly Lazy<Type[]> IconKinds = new Lazy<Type[]>(IconKindsOf);

        public static T Create<T>() where T : class
        {
            return (T)Create(typeof(T));
        }

        public static object Create(Type elementType)
        {
            Type[] kinds = PortRefKinds.GetOrAdd(elementType, PortRefKindsOf).Concat(IconKinds.Value.Where(kind => !kind.IsAssignableFrom(elementType))).ToArray();
            return ModelElements.Add(Generator.CreateInterfaceProxyWithoutTarget(elementType, kinds, Options, new ElementInterceptor { Kind = elementType }));
        }

        /// <summary>Every element has an icon (the host's IContainsIcons), where that interface and WPF can be loaded (not under Mono).</summary>
        private static Type[] IconKindsOf()
        {
            try
            {
                Type icons = Type.GetType("torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.IContainsIcons, torneTec.SystemDesk.DomainDialogs.EntityFoundation");
                Generator.CreateInterfaceProxyWithoutTarget(icons, new ElementInterceptor());
                return new[] { icons };
            }
            catch (Exception)
            {
                return Type.EmptyTypes;
            }
        }

        /// <summary>
        /// The port reference kinds (an I...PortRef or I...PortPrototypeRef of a ...Subtypes namespace that is a port and declares nothing) whose bases the element has:
        /// a port is each of them, as the code casts it.
        /// </summary>
        private static Type[] PortRefKindsOf(Type elementType)
        {
            return typeof(IBaseElement).Assembly.GetTypes()
                .Where(kind => kind.IsInterface && (kind.Name.EndsWith("PortRef", StringComparison.Ordinal) || kind.Name.EndsWith("PortPrototypeRef", StringComparison.Ordinal))
                               && (kind.Namespace?.EndsWith("Subtypes", StringComparison.Ordinal) ?? false)
                               && typeof(AUTOSAR.SWComponentTemplate.Components.IPortPrototype).IsAssignableFrom(kind) && !kind.IsAssignableFrom(elementType)
                               && kind.GetInterfaces().All(baseKind => baseKind.IsAssignableFrom(elementType))
                               && kind.GetMembers(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Length == 0)
                .ToArray();
        }

        /// <summary>Makes an element of the given type owned by <paramref name="owner"/>; a non-element type gives its default.</summary>
        public static T CreateOwned<T>(IBaseElement owner)
        {
            return typeof(T).IsInterface ? (T)CreateOwned(typeof(T), owner) : default(T);
        }

        /// <summary>What CreateOrGetX(item) of the element made for the item (X = kind), for the stand-in's helpers whose name says another X; null when nothing.</summary>
        internal static object MadeFor(object element, string kind, object item)
        {
            return ElementInterceptor.InterceptorOf(element)?.MadeFor(kind, item, typeof(object));
        }

        /// <summary>Keeps the value as the element's X, for the stand-in's helpers that build the parts of an element (X has no setter).</summary>
        internal static void Keep(object element, string property, object value)
        {
            ElementInterceptor.InterceptorOf(element)?.Keep(property, value);
        }

        /// <summary>What CreateOrGetX(item) of the element made, for every X and item (a port's com specs).</summary>
        internal static IEnumerable<object> Made(object element)
        {
            return ElementInterceptor.InterceptorOf(element)?.MadeForItems().ToList() ?? new List<object>();
        }

        /// <summary>The item CreateOrGetX(item) of the element made <paramref name="made"/> for (the interface element of a port's com spec); null when none.</summary>
        internal static object ItemOf(object element, object made)
        {
            return ElementInterceptor.InterceptorOf(element)?.ItemOf(made);
        }

        /// <summary>The elements the element holds in its values, descriptors and lists, for the stand-in's usage count and gatherers.</summary>
        internal static IEnumerable<object> Held(object element)
        {
            return ElementInterceptor.InterceptorOf(element)?.HeldElements().ToList() ?? new List<object>();
        }

        /// <summary>Whether the element, or one of its owners, was deleted.</summary>
        internal static bool IsDeleted(object element)
        {
            return ElementInterceptor.IsDeleted(element);
        }

        /// <summary>A new element owned by <paramref name="owner"/>; a referrable one is named after its kind, unique among the owner's elements, as the host names new elements.</summary>
        private static object CreateOwned(Type elementType, IBaseElement owner)
        {
            object element = Create(elementType);
            if (element is IBaseElement baseElement)
            {
                baseElement.Owner = owner;
            }

            if (element is AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable referrable)
            {
                referrable.ShortName.Set(ElementNameHelper.CreateNewDefaultName(owner, referrable.ElementType));
            }

            return element;
        }

        /// <summary>The base of every element: its ToString() is its readable text.</summary>
        public class Element
        {
            public override string ToString()
            {
                Type kind = ElementInterceptor.InterceptorOf(this)?.Kind;
                return this is AUTOSAR.GenericStructure.GeneralTemplateClasses.IMultidimensionalTime time
                    ? AUTOSAR.GenericStructure.GeneralTemplateClasses.MultidimensionalTimeExtension.GetReadableString(time) : kind?.Name ?? base.ToString();
            }
        }

        private sealed class ElementInterceptor : IInterceptor
        {
            private static readonly Type[] ValueDescriptors =
                { typeof(IPropertyDescriptor<>), typeof(IARPropertyDescriptor<>), typeof(ICreateablePropertyDescriptor<>), typeof(IPrimitiveDescriptor<>) };

            private static readonly Type[] ListDescriptors =
                { typeof(IARListDescriptor<>), typeof(ICreateableListDescriptor<>), typeof(IList<>), typeof(ICollection<>), typeof(IEnumerable<>),
                  typeof(torneTec.SystemDesk.Entities.EntityFoundation.Core.ICreateableListDescriptor<>) };

            private readonly Dictionary<string, object> values = new Dictionary<string, object>();

            /// <summary>The domain interface the element was made of: its ElementType.</summary>
            internal Type Kind;

            /// <summary>The text an element made from a text (an invalid value, a size, a limit, ...) was made from.</summary>
            private string text;

            /// <summary>Of an XProxy that edits X of its element as a text: the element's interceptor, the element and X.</summary>
            private Tuple<ElementInterceptor, object, string> standsFor;

            /// <summary>What CreateOrGetX(item) made, per X and item (e.g. the com spec of a port for one data element).</summary>
            private readonly List<Tuple<string, object, object>> madeFor = new List<Tuple<string, object, object>>();

            public void Intercept(IInvocation invocation)
            {
                string name = invocation.Method.Name;
                Type returnType = invocation.Method.ReturnType;
                object[] arguments = invocation.Arguments;
                object proxy = invocation.Proxy;
                string setName = SetName(name);
                if (standsFor != null && (name == "get_ReadableContent" || name == "TrySetReadableContent"))
                {
                    invocation.ReturnValue = name == "get_ReadableContent" ? standsFor.Item1.TextOf(standsFor.Item2, standsFor.Item3)
                        : standsFor.Item1.Store(standsFor.Item2, standsFor.Item3, arguments[0]) ? Done(returnType) : Failed(returnType);
                }
                else if (invocation.Method.IsSpecialName && name.StartsWith("get_", StringComparison.Ordinal) && arguments.Length == 0)
                {
                    invocation.ReturnValue = Navigate(proxy, name.Substring(4), returnType, out object found) ? found : Get(proxy, name.Substring(4), returnType);
                }
                else if (invocation.Method.IsSpecialName && name.StartsWith("set_", StringComparison.Ordinal) && arguments.Length == 1)
                {
                    values[name.Substring(4)] = arguments[0];
                }
                else if (name == "GetProject" && arguments.Length == 0)
                {
                    invocation.ReturnValue = new Project(OwnersOf(proxy).Last());
                }
                else if ((name == "Delete" || name == "DeleteForComfortableAccess") && arguments.Length == 0)
                {
                    Delete(proxy);
                    invocation.ReturnValue = Done(returnType);
                }
                else if ((name.StartsWith("MoveUp", StringComparison.Ordinal) || name.StartsWith("MoveDown", StringComparison.Ordinal)) && arguments.Length == 1)
                {
                    invocation.ReturnValue = Move(arguments[0], name.StartsWith("MoveUp", StringComparison.Ordinal) ? -1 : 1, returnType);
                }
                else if (name.StartsWith("CreateOrGet", StringComparison.Ordinal) && arguments.Length == 0)
                {
                    invocation.ReturnValue = CreateOrGet(proxy, name.Substring("CreateOrGet".Length), returnType);
                }
                else if (name.StartsWith("TrySetNew", StringComparison.Ordinal) && arguments.Length == 0)
                {
                    invocation.ReturnValue = SetNew(proxy, name.Substring("TrySetNew".Length)) ? Done(returnType) : Failed(returnType);
                }
                else if (setName != null && arguments.Length > 0)
                {
                    invocation.ReturnValue = TrySet(proxy, setName, arguments) ? Done(returnType) : Failed(returnType);
                }
                else if (name.StartsWith("CreateOrGet", StringComparison.Ordinal) && arguments.Length == 1 && returnType.IsInterface)
                {
                    invocation.ReturnValue = CreateOrGetFor(proxy, name.Substring("CreateOrGet".Length), arguments[0], returnType);
                }
                else if ((name.StartsWith("Check", StringComparison.Ordinal) || name.StartsWith("IsValid", StringComparison.Ordinal)) && returnType == typeof(bool))
                {
                    // A check the dialog acts on: valid, unless the element was deleted.
                    invocation.ReturnValue = !Marked;
                }
                else if (!invocation.Method.IsSpecialName && TryRead(proxy, name, arguments.Length, returnType, out object read))
                {
                    invocation.ReturnValue = read;
                }
                else if (name.StartsWith("Get", StringComparison.Ordinal) && arguments.Length == 0 && invocation.Method.DeclaringType.Name.EndsWith("InstanceRef", StringComparison.Ordinal))
                {
                    invocation.ReturnValue = Referenced(proxy, name.Substring("Get".Length), returnType);
                }
                else if (!invocation.Method.IsSpecialName && name.StartsWith("Get", StringComparison.Ordinal) && arguments.Length == 1)
                {
                    invocation.ReturnValue = MadeFor(name.Substring("Get".Length), arguments[0], returnType) ?? DefaultOf(returnType);
                }
                else
                {
                    invocation.ReturnValue = DefaultOf(returnType);
                }
            }

            internal void Keep(string property, object value)
            {
                values[property] = value;
            }

            /// <summary>RootX: the topmost owner (or the element itself); OwningX: the nearest owner of X's type; OwnedX: the elements it holds and owns.</summary>
            private bool Navigate(object proxy, string property, Type type, out object found)
            {
                found = null;
                if (values.ContainsKey(property) || !type.IsInterface)
                {
                    return false;
                }

                if (property.StartsWith("Owned", StringComparison.Ordinal) && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                {
                    Type itemType = type.GetGenericArguments()[0];
                    IList owned = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                    foreach (object child in HeldElements().Where(child => itemType.IsInstanceOfType(child) && ReferenceEquals(OwnersOf(child).ElementAtOrDefault(1), proxy)).Distinct())
                    {
                        owned.Add(child);
                    }

                    found = owned;
                    return true;
                }

                if (type.IsGenericType || !(property.StartsWith("Root", StringComparison.Ordinal) || property.StartsWith("Owning", StringComparison.Ordinal)))
                {
                    return false;
                }

                found = property.StartsWith("Root", StringComparison.Ordinal) ? OwnersOf(proxy).Last() : OwnersOf(proxy).Skip(1).FirstOrDefault(type.IsInstanceOfType);
                found = type.IsInstanceOfType(found) ? found : null;
                return true;
            }

            /// <summary>The element, its owner, the owner's owner, ... up to the topmost.</summary>
            private static IEnumerable<object> OwnersOf(object element)
            {
                for (; element != null; element = InterceptorOf(element) is ElementInterceptor interceptor && interceptor.values.TryGetValue("Owner", out object owner) ? owner : null)
                {
                    yield return element;
                }
            }

            /// <summary>The elements this element holds: its values, the values of its descriptors, the items of its lists, what it made for items.</summary>
            internal IEnumerable<object> HeldElements()
            {
                return values.Where(entry => entry.Key != "Owner").Select(entry => entry.Value)
                    .SelectMany(held => held is ISingleValueDescriptor single ? new[] { single.BoxedValue } : held is IList list ? list.Cast<object>() : new[] { held })
                    .Concat(madeFor.Select(entry => entry.Item3)).Where(held => held is IProxyTargetAccessor);
            }

            /// <summary>MoveUp/MoveDown(item): moves the item one place in the list of this element that holds it; the new index, or -1 when it did not move.</summary>
            private object Move(object item, int step, Type returnType)
            {
                IList list = values.Values.OfType<IList>().FirstOrDefault(held => held.Contains(item));
                int newIndex = list == null ? -1 : list.IndexOf(item) + step;
                bool moved = newIndex >= 0 && newIndex < list.Count
                    && (ElementCheckResult)list.GetType().GetMethod("TryMove").Invoke(list, new[] { item, newIndex });
                return returnType == typeof(int) ? moved ? newIndex : -1 : moved ? Done(returnType) : Failed(returnType);
            }

            /// <summary>
            /// GetX() of an instance reference: the element of X's type that one of its ...Ref descriptors names (a ...Ref whose name
            /// starts with X's first word first, as GetContextPort() reads ContextPPortRef); null when none does.
            /// </summary>
            private object Referenced(object proxy, string property, Type type)
            {
                string firstWord = new string(property.TakeWhile((letter, index) => index == 0 || !char.IsUpper(letter)).ToArray());
                return proxy.GetType().GetInterfaces().SelectMany(i => i.GetProperties()).Where(p => p.Name.EndsWith("Ref", StringComparison.Ordinal))
                    .OrderBy(p => p.Name.StartsWith(firstWord, StringComparison.Ordinal) ? 0 : 1)
                    .Select(p => (Get(proxy, p.Name, p.PropertyType) as ISingleValueDescriptor)?.BoxedValue).FirstOrDefault(type.IsInstanceOfType);
            }

            /// <summary>X of TrySetX (or of the host's short form TrySX), else null.</summary>
            private static string SetName(string name)
            {
                string rest = name.StartsWith("TrySet", StringComparison.Ordinal) ? name.Substring("TrySet".Length)
                    : name.StartsWith("TryS", StringComparison.Ordinal) ? name.Substring("TryS".Length) : null;
                return !string.IsNullOrEmpty(rest) && char.IsUpper(rest[0]) ? rest : null;
            }

            /// <summary>
            /// TrySetX(v) stores v as X; with an item (TrySetX(item, v) where GetX(item) reads it) it stores v for that item;
            /// further arguments (TrySetX(v, reuse)) change nothing of what is stored. A new category keeps the sub-elements it holds.
            /// </summary>
            private bool TrySet(object proxy, string property, object[] arguments)
            {
                System.Reflection.MethodInfo getter = arguments.Length == 2 ? FindMethod(proxy, "Get" + property, 1) : null;
                if (getter == null)
                {
                    bool stored = Store(proxy, property, arguments[0]);
                    if (stored && property == "Category")
                    {
                        AUTOSAR.CommonStructure.ImplementationDataTypes.ImplementationDataTypeStructureExtension.KeepSubElementsOfCategory(proxy);
                    }

                    return stored;
                }

                int itemIndex = getter.GetParameters()[0].ParameterType.IsInstanceOfType(arguments[0]) ? 0 : 1;
                madeFor.RemoveAll(entry => entry.Item1 == property && Equals(entry.Item2, arguments[itemIndex]));
                madeFor.Add(Tuple.Create(property, arguments[itemIndex], arguments[1 - itemIndex]));
                return true;
            }

            /// <summary>Stores the value as X: into X's descriptor, else as X itself; a text where X is an element makes that element.</summary>
            private bool Store(object proxy, string property, object value)
            {
                System.Reflection.PropertyInfo found = FindProperty(proxy, property) ?? FindTref(proxy, property);
                Type type = found?.PropertyType ?? (FindMethod(proxy, "Get" + property, 0) ?? FindMethod(proxy, property, 0))?.ReturnType ?? typeof(object);
                if (found != null && Get(proxy, found.Name, type) is ISingleValueDescriptor single)
                {
                    if (!Fit(proxy, type.GetGenericArguments()[0], ref value))
                    {
                        return false;
                    }

                    single.Set(value);
                    return true;
                }

                if (!Fit(proxy, type, ref value))
                {
                    return false;
                }

                if (DataDefPropsName(proxy, property, false) is string keptAs)
                {
                    DataDefPropsRef(proxy, keptAs, value != null)?.Set(value);
                    return true;
                }

                if (found == null && Props(proxy, property) is ISingleValueDescriptor props)
                {
                    // X is kept in this element's XProps (made when needed); setting it again tells the listeners of XProps.
                    object holder = props.BoxedValue ?? props.SetNewValue();
                    InterceptorOf(holder).values[property] = value;
                    props.Set(holder);
                    return true;
                }

                values[property] = value;
                return true;
            }

            /// <summary>The descriptor of this element's XProps, which keeps its X; null when it has none.</summary>
            private object Props(object proxy, string property)
            {
                System.Reflection.PropertyInfo found = FindProperty(proxy, property + "Props");
                return found == null ? null : Get(proxy, found.Name, found.PropertyType) as ISingleValueDescriptor;
            }

            /// <summary>
            /// Where the element's data definition properties hold its X: XRef (a data type's compu method, unit, data constraint), or X
            /// itself where <paramref name="plain"/> (what GetX() reads, a data element's implementation policy); null when they do not.
            /// </summary>
            private static string DataDefPropsName(object proxy, string property, bool plain)
            {
                Type content = typeof(AUTOSAR.DataDictionary.ISwDataDefPropsContent);
                return !(proxy is AUTOSAR.DataDictionary.IHasSwDataDefProps) ? null
                    : content.GetProperty(property + "Ref") != null ? property + "Ref"
                    : plain && content.GetProperty(property) != null ? property : null;
            }

            /// <summary>The descriptor of that name of the element's data definition properties (made when <paramref name="make"/>); null when it has none.</summary>
            private static ISingleValueDescriptor DataDefPropsRef(object proxy, string name, bool make)
            {
                var owner = (AUTOSAR.DataDictionary.IHasSwDataDefProps)proxy;
                object content = make ? owner.CreateOrGetSwDataDefProps() : owner.GetSwDataDefProps();
                return content == null ? null : FindProperty(content, name).GetValue(content, null) as ISingleValueDescriptor;
            }

            /// <summary>What is stored as X: X's descriptor, X itself, or the X kept in XProps; null when nothing is.</summary>
            private object Held(object proxy, string property)
            {
                System.Reflection.PropertyInfo found = FindProperty(proxy, property) ?? FindTref(proxy, property);
                if (found != null)
                {
                    return Get(proxy, found.Name, found.PropertyType);
                }

                if (DataDefPropsName(proxy, property, true) is string name)
                {
                    return DataDefPropsRef(proxy, name, false);
                }

                object holder = (Props(proxy, property) as ISingleValueDescriptor)?.BoxedValue;
                return values.TryGetValue(property, out object kept) ? kept
                    : holder != null && InterceptorOf(holder).values.TryGetValue(property, out kept) ? kept : null;
            }

            /// <summary>X as a text: the text, or the text an element was made from; empty when there is none.</summary>
            private string TextOf(object proxy, string property)
            {
                object held = Held(proxy, property);
                held = held is ISingleValueDescriptor single ? single.BoxedValue : held;
                return held as string ?? (held == null ? null : InterceptorOf(held)?.text) ?? string.Empty;
            }

            private static bool Fits(Type type, object value)
            {
                return value == null ? !type.IsValueType || Nullable.GetUnderlyingType(type) != null
                    : type.IsInstanceOfType(value) || (Nullable.GetUnderlyingType(type)?.IsInstanceOfType(value) ?? false);
            }

            /// <summary>Whether the value can be stored as the type; a text for an element type becomes an element made from it.</summary>
            private static bool Fit(object proxy, Type type, ref object value)
            {
                if (Fits(type, value))
                {
                    return true;
                }

                if (value is string text && type.IsInterface && !type.IsGenericType)
                {
                    value = text.Length == 0 ? null : CreateOwned(type, proxy as IBaseElement);
                    if (value != null)
                    {
                        InterceptorOf(value).text = text;
                    }

                    return true;
                }

                return false;
            }

            /// <summary>TrySetNewX(): a new X in X's descriptor, else a new X kept as X.</summary>
            private bool SetNew(object proxy, string property)
            {
                System.Reflection.PropertyInfo found = FindProperty(proxy, property);
                Type type = found?.PropertyType ?? (FindMethod(proxy, "Get" + property, 0) ?? FindMethod(proxy, property, 0))?.ReturnType;
                if (found != null && Get(proxy, property, type) is ISingleValueDescriptor single)
                {
                    single.SetNewValue();
                    return true;
                }

                if (type == null || !type.IsInterface)
                {
                    return false;
                }

                values[property] = CreateOwned(type, proxy as IBaseElement);
                return true;
            }

            /// <summary>X(), GetX(), ReadableX() and CalculatedX(...) read what is stored as X; a ReadableX() of an element made from a text reads the text.</summary>
            private bool TryRead(object proxy, string name, int argumentCount, Type returnType, out object read)
            {
                string property = name.StartsWith("Calculated", StringComparison.Ordinal) ? name.Substring("Calculated".Length)
                    : argumentCount > 0 ? null
                    : name.StartsWith("Readable", StringComparison.Ordinal) ? name.Substring("Readable".Length)
                    : name.StartsWith("Get", StringComparison.Ordinal) ? name.Substring("Get".Length) : name;
                read = null;
                if (string.IsNullOrEmpty(property) || returnType == typeof(void))
                {
                    return false;
                }

                object held = Held(proxy, property);
                if (held is ISingleValueDescriptor single && !returnType.IsInstanceOfType(held))
                {
                    held = single.BoxedValue;
                }

                if (held != null && Fits(returnType, held))
                {
                    read = held;
                    return true;
                }

                if (text != null && name.StartsWith("Readable", StringComparison.Ordinal) && returnType == typeof(string))
                {
                    read = text;
                    return true;
                }

                return false;
            }

            private object Get(object proxy, string property, Type type)
            {
                if (property == "Unit" && proxy is AUTOSAR.SWComponentTemplate.Datatype.IApplicationPrimitiveDataType primitive)
                {
                    // The unit the type has: its own, else the one its computation method gives.
                    return DataDefPropsRef(proxy, "UnitRef", false)?.BoxedValue ?? primitive.CompuMethod?.UnitRef.Value;
                }

                if (DataDefPropsName(proxy, property, false) is string kept)
                {
                    return DataDefPropsRef(proxy, kept, false)?.BoxedValue;
                }

                if (values.TryGetValue(property, out object value))
                {
                    return value;
                }

                if (property == "ElementType" && type == typeof(string) && Kind != null)
                {
                    return Kind.Name.Substring(1);
                }

                if (property == "AutosarType" && type == typeof(string) && Kind != null)
                {
                    // The AUTOSAR tag name of the kind: IClientServerInterface gives CLIENT-SERVER-INTERFACE, IARPackage AR-PACKAGE.
                    return System.Text.RegularExpressions.Regex.Replace(Kind.Name.Substring(1), "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", "-").ToUpperInvariant();
                }

                if (property == "ReadableRunnableCategory" && proxy is AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IRunnableEntity runnable)
                {
                    return AUTOSAR.SWComponentTemplate.SwcInternalBehavior.RunnableCategoryExtension.RunnableCategory(runnable);
                }

                // One X under all the element's names: made as its own kind declares X, where that answers the name X is read under too.
                value = MakeDescriptor(proxy, Kind?.GetProperty(property)?.PropertyType ?? type) is object made && type.IsInstanceOfType(made) ? made : MakeDescriptor(proxy, type);
                if (value == null && property == "SdId" && type == typeof(Guid))
                {
                    value = Guid.NewGuid();
                }

                if (value == null && type.IsInterface && type.Name.EndsWith("Descriptor", StringComparison.Ordinal))
                {
                    // A descriptor of a kind the stand-in has a class for (its name without the I) holds its value in that class.
                    Type descriptorClass = type.Assembly.GetType(type.Namespace + "." + type.Name.Substring(1));
                    value = descriptorClass != null && type.IsAssignableFrom(descriptorClass) ? Activator.CreateInstance(descriptorClass) : null;
                }

                value = value ?? EmptySequence(type);
                if (value == null && type.IsClass && !type.IsAbstract && type != typeof(string) && type != typeof(object) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    // A value of a class type (an icon's image, export information) is an empty one rather than null.
                    value = Activator.CreateInstance(type);
                }

                if (value == null && property.EndsWith("Proxy", StringComparison.Ordinal) && type.IsInterface && type.GetProperty("ReadableContent") != null)
                {
                    // An XProxy edits X of this element as a text.
                    value = CreateOwned(type, proxy as IBaseElement);
                    InterceptorOf(value).standsFor = Tuple.Create(this, proxy, property.Substring(0, property.Length - "Proxy".Length));
                }

                if (value == null)
                {
                    return text != null && type == typeof(string) && property.StartsWith("Readable", StringComparison.Ordinal) ? text : DefaultOf(type);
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

            internal IEnumerable<object> MadeForItems()
            {
                return madeFor.Select(entry => entry.Item3);
            }

            internal object ItemOf(object made)
            {
                return madeFor.FirstOrDefault(entry => ReferenceEquals(entry.Item3, made))?.Item2;
            }

            /// <summary>GetX(item): what CreateOrGetX(item), or CreateOrGet...X(item) (a kind of X), made for the item.</summary>
            internal object MadeFor(string kind, object item, Type type)
            {
                return madeFor.Where(entry => Equals(entry.Item2, item) && entry.Item1.EndsWith(kind, StringComparison.Ordinal) && type.IsInstanceOfType(entry.Item3))
                    .OrderBy(entry => entry.Item1 == kind ? 0 : 1).Select(entry => entry.Item3).FirstOrDefault();
            }

            private static System.Reflection.PropertyInfo FindProperty(object proxy, string property)
            {
                return proxy.GetType().GetInterfaces().Select(i => i.GetProperty(property)).FirstOrDefault(p => p != null);
            }

            /// <summary>The type reference (...XTref) that holds X (a port's interface), else null.</summary>
            private static System.Reflection.PropertyInfo FindTref(object proxy, string property)
            {
                return proxy.GetType().GetInterfaces().SelectMany(i => i.GetProperties())
                    .FirstOrDefault(p => p.Name.EndsWith(property + "Tref", StringComparison.Ordinal));
            }

            private static System.Reflection.MethodInfo FindMethod(object proxy, string method, int parameterCount)
            {
                return proxy.GetType().GetInterfaces().SelectMany(i => i.GetMethods()).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == parameterCount);
            }

            internal static ElementInterceptor InterceptorOf(object element)
            {
                return (element as IProxyTargetAccessor)?.GetInterceptors().OfType<ElementInterceptor>().FirstOrDefault();
            }

            /// <summary>Whether Delete marked this element deleted.</summary>
            private bool Marked => values.TryGetValue("IsDeleted", out object deleted) && true.Equals(deleted);

            internal static bool IsDeleted(object element)
            {
                return OwnersOf(element).Any(owner => InterceptorOf(owner)?.Marked ?? false);
            }

            /// <summary>The element and the elements it owns, theirs, ...</summary>
            private static IEnumerable<object> Subtree(object element)
            {
                return new[] { element }.Concat(InterceptorOf(element).HeldElements()
                    .Where(child => ReferenceEquals(OwnersOf(child).ElementAtOrDefault(1), element)).Distinct().SelectMany(Subtree));
            }

            /// <summary>
            /// Marks the element deleted: the lists of the model's other elements drop it and what it owns, what was made for an item is
            /// forgotten when it is gone, and the owner's values that hold it are cleared (other references to it then read none: broken).
            /// </summary>
            private void Delete(object proxy)
            {
                var gone = new HashSet<object>(Subtree(proxy));
                object owner = values.TryGetValue("Owner", out object kept) ? kept : null;
                foreach (object element in ModelElements.All().Where(element => !gone.Contains(element)))
                {
                    ElementInterceptor holder = InterceptorOf(element);
                    holder?.madeFor.RemoveAll(entry => gone.Contains(entry.Item3));
                    foreach (object held in holder?.values.Values.ToList() ?? new List<object>())
                    {
                        if (held is IList list && !list.IsFixedSize)
                        {
                            list.Cast<object>().Where(gone.Contains).ToList().ForEach(list.Remove);
                        }
                        else if (held is ISingleValueDescriptor single && ReferenceEquals(element, owner) && ReferenceEquals(single.BoxedValue, proxy))
                        {
                            single.Clear();
                        }
                    }
                }

                values["IsDeleted"] = true;
            }

            /// <summary>The answer of an action that was done: true, or a check result of success.</summary>
            private static object Done(Type type)
            {
                return type == typeof(bool) ? true : DefaultOf(type);
            }

            /// <summary>The answer of an action that could not be done: false, or a failed check result.</summary>
            private static object Failed(Type type)
            {
                return type == typeof(ElementCheckResult) ? ElementCheckResult.Fail("The element cannot hold this value.") : DefaultOf(type);
            }

            /// <summary>An empty sequence of the type (an empty list, array or dictionary); null when the type is no sequence.</summary>
            private static object EmptySequence(Type type)
            {
                if (type == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(type))
                {
                    return null;
                }

                if (type.IsArray)
                {
                    return Array.CreateInstance(type.GetElementType(), 0);
                }

                Type[] arguments = type.IsGenericType ? type.GetGenericArguments() : Type.EmptyTypes;
                object list = type.IsInterface && arguments.Length == 1 ? MakeDescriptor(null, typeof(IList<>).MakeGenericType(arguments)) : null;
                if (type.IsInstanceOfType(list))
                {
                    return list;
                }

                Type made = !type.IsInterface ? type : arguments.Length == 2 ? typeof(Dictionary<,>).MakeGenericType(arguments) : typeof(ArrayList);
                return type.IsAssignableFrom(made) && made.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(made) : null;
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

                return type.IsValueType ? Activator.CreateInstance(type) : EmptySequence(type);
            }
        }
    }
}
