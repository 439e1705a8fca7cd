// Stand-in for the host application's domain model (the elements inside data types and the sub-element mappings
// of a data prototype mapping): not part of this project.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CommonStructure.ImplementationDataType;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes
{
    /// <summary>The host's view of the elements inside a data type.</summary>
    public static class TypeTrefCompositeElementExtension
    {
        /// <summary>The elements inside this type (record elements, the array element, sub-elements, and theirs), by path.</summary>
        public static IDictionary<string, ICompositeElementRef> GetCompositeElementRefs(this ITypeTref type)
        {
            var elementRefs = new Dictionary<string, ICompositeElementRef>();
            foreach (IIdentifiable element in NodesAndLeafs(type))
            {
                var elementRef = new CompositeElementRef(element);
                elementRefs[elementRef.GetPath()] = elementRef;
            }

            return elementRefs;
        }

        /// <summary>The elements the composite owns, each followed by the elements it owns in turn.</summary>
        internal static IEnumerable<IIdentifiable> NodesAndLeafs(IIdentifiable composite)
        {
            IEnumerable<IIdentifiable> children =
                composite is IApplicationRecordDataType record ? record.Elements
                : composite is IApplicationArrayDataType array ? new IIdentifiable[] { array.Element.Value }.Where(element => element != null)
                : composite is IImplementationDataType implementationType ? implementationType.SubElements
                : composite is IImplementationDataTypeElement implementationElement ? implementationElement.SubElements
                : Enumerable.Empty<IIdentifiable>();
            return children.SelectMany(child => new[] { child }.Concat(NodesAndLeafs(child)));
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    /// <summary>The host's sub-element mappings: each side refers to one element inside the type of its data prototype.</summary>
    public static class SubElementMappingExtension
    {
        /// <summary>The element each sub-element reference was set to.</summary>
        private static readonly ConditionalWeakTable<ISubElementRef, ICompositeElementRef> ReferredElements = new ConditionalWeakTable<ISubElementRef, ICompositeElementRef>();

        /// <summary>The elements of the first data prototype's type that no sub-element mapping maps yet.</summary>
        public static IEnumerable<IIdentifiable> GetFirstUnmappedNodesAndLeafs(this IDataPrototypeMapping mapping, IFirstDataPrototypeRef dataPrototype)
        {
            return Unmapped(dataPrototype, mapping.SubElementMappings.SelectMany(subElementMapping => subElementMapping.FirstElements));
        }

        /// <summary>The elements of the second data prototype's type that no sub-element mapping maps yet.</summary>
        public static IEnumerable<IIdentifiable> GetSecondUnmappedNodesAndLeafs(this IDataPrototypeMapping mapping, ISecondDataPrototypeRef dataPrototype)
        {
            return Unmapped(dataPrototype, mapping.SubElementMappings.SelectMany(subElementMapping => subElementMapping.SecondElements));
        }

        public static void SetCompositeElementRef(this IImplementationDataTypeSubElementRef subElementRef, IAutosarDataPrototype dataPrototype, ICompositeElementRef element)
        {
            SetReferredElement(subElementRef, element);
        }

        public static void SetCompositeElementRef(this IApplicationCompositeDataTypeSubElementRef subElementRef, IAutosarDataPrototype dataPrototype, ICompositeElementRef element)
        {
            SetReferredElement(subElementRef, element);
        }

        /// <summary>The element the reference was set to; null when it refers to none.</summary>
        internal static ICompositeElementRef GetCompositeElementRef(this ISubElementRef subElementRef)
        {
            return ReferredElements.TryGetValue(subElementRef, out ICompositeElementRef element) ? element : null;
        }

        private static void SetReferredElement(ISubElementRef subElementRef, ICompositeElementRef element)
        {
            ReferredElements.Remove(subElementRef);
            ReferredElements.Add(subElementRef, element);
        }

        private static IEnumerable<IIdentifiable> Unmapped(IAutosarDataPrototype dataPrototype, IEnumerable<ISubElementRef> mappedRefs)
        {
            var mapped = new HashSet<IIdentifiable>(mappedRefs.Select(subElementRef => (subElementRef.GetCompositeElementRef() as CompositeElementRef)?.Element));
            ITypeTref type = dataPrototype.TypeTref.Value;
            return type == null
                ? Enumerable.Empty<IIdentifiable>()
                : TypeTrefCompositeElementExtension.NodesAndLeafs(type).Where(element => !mapped.Contains(element)).ToList();
        }
    }
}
