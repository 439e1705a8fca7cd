// Stand-in for the host application's domain model (data types: classic kinds, the maps of the model that use them,
// their automatic assignment, inherited computation methods, the size of arrays): not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.FormulaLanguage;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IncludedDataTypeSetSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.SWComponentTemplate.Datatype;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    /// <summary>An application data type is a classic data type a map and an included data type set may refer to.</summary>
    public partial interface IApplicationDataType : DataTypeMapSubtypes.IApplicationDataTypeRef, IDataTypeRefs
    {
    }

    /// <summary>Data types and mapping sets live in packages.</summary>
    public partial interface IAutosarDataType : IPackageableElement
    {
    }

    public partial interface IDataTypeMappingSet : IPackageableElement
    {
    }

    public partial interface IApplicationArrayElement
    {
        /// <summary>How many elements the array has (every array element has this size).</summary>
        ICreateablePropertyDescriptor<IPositiveIntegerValueVariationPoint> MaxNumberOfElements { get; }

        IFormulaExpressionProxy MaxNumberOfElementsProxy { get; }
    }

    public static partial class DataTypeExtension
    {
        extension(AutosarDataPrototypeSubtypes.ITypeTref type)
        {
            /// <summary>Application and implementation data types are the classic platform's.</summary>
            public bool IsClassicDataType => type is IAutosarDataType;
        }

        extension(IApplicationArrayDataType arrayType)
        {
            /// <summary>The size kept by the array's element; the one empty size while it has none (a read makes nothing); null without an element.</summary>
            public IPositiveIntegerValueVariationPoint MaxNumberOfElements => arrayType.Element.Value == null ? null
                : arrayType.Element.Value.MaxNumberOfElements.Value ?? NoSize.Value;
        }

        /// <summary>What every size-less array answers as its size: one empty size, made once.</summary>
        private static readonly System.Lazy<IPositiveIntegerValueVariationPoint> NoSize = new System.Lazy<IPositiveIntegerValueVariationPoint>(ElementFactory.Create<IPositiveIntegerValueVariationPoint>);

        /// <summary>Sets the size (a positive integer; empty for none) on the array's element, made when needed.</summary>
        public static ElementCheckResult TrySetMaxNumberOfElements(this IApplicationArrayDataType arrayType, string value)
        {
            if (!string.IsNullOrWhiteSpace(value) && !(uint.TryParse(value.Trim(), out uint size) && size > 0))
            {
                return ElementCheckResult.Fail($"'{value}' is not a positive integer.");
            }

            return (arrayType.Element.Value ?? arrayType.Element.SetNew()).MaxNumberOfElementsProxy.TrySetReadableContent(value?.Trim());
        }

        /// <summary>Adds the maps of the model (the packages of the data type's root) whose application data type is this one.</summary>
        public static void GatherUsedInDataTypeMaps(this IApplicationDataType dataType, List<IDataTypeMap> maps)
        {
            IEnumerable<IARPackage> packages = dataType.RootAutosar?.ArPackages ?? Enumerable.Empty<IARPackage>();
            maps.AddRange(ElementsOf(packages).OfType<IDataTypeMappingSet>().SelectMany(set => set.DataTypeMaps)
                .Where(map => ReferenceEquals(map.ApplicationDataTypeRef.Value, dataType)));
        }

        /// <summary>Adds a map of each given application data type that the mapping set does not map yet.</summary>
        public static ElementCheckResult TryUpdateDataMappings(this IDataTypeMappingSet mappingSet, HashSet<IApplicationDataType> applicationDataTypes)
        {
            foreach (IApplicationDataType dataType in applicationDataTypes.Where(type => mappingSet.DataTypeMaps.All(map => !ReferenceEquals(map.ApplicationDataTypeRef.Value, type))))
            {
                mappingSet.DataTypeMaps.AddNew().ApplicationDataTypeRef.Set(dataType);
            }

            return ElementCheckResult.Empty;
        }

        private static IEnumerable<IPackageableElement> ElementsOf(IEnumerable<IARPackage> packages)
        {
            return packages.SelectMany(package => package.Elements.Concat(ElementsOf(package.ArPackages)));
        }

        /// <summary>
        /// Maps each application data type of <paramref name="elementsToAutoAssign"/> to the given implementation data type of
        /// the same name (with <paramref name="assignToSameName"/>), else to the only one given (with
        /// <paramref name="assignToUnique"/>), else to a new one of its name in the mapping set's package.
        /// </summary>
        public static AutoAssignmentReport AutoAssignAndCreateIdts(this IDataTypeMappingSet mappingSet, IEnumerable<IImplementationDataType> implementationDataTypes,
            bool assignToSameName, bool assignToUnique, IEnumerable<IDataTypeMap> elementsToAutoAssign)
        {
            List<IImplementationDataType> candidates = implementationDataTypes.ToList();
            var report = new AutoAssignmentReport();
            int assigned = 0, created = 0;
            foreach (IDataTypeMap map in elementsToAutoAssign.ToList())
            {
                var applicationType = map.ApplicationDataTypeRef.Value as IApplicationDataType;
                IImplementationDataType implementationType = applicationType == null ? null
                    : (assignToSameName ? candidates.FirstOrDefault(candidate => candidate.ShortName.Value == applicationType.ShortName.Value) : null)
                      ?? (assignToUnique && candidates.Count == 1 ? candidates[0] : null);
                if (applicationType != null && implementationType == null && mappingSet.OwningPackage != null)
                {
                    implementationType = ElementFactory.CreateOwned<IImplementationDataType>(mappingSet.OwningPackage);
                    implementationType.ShortName.Set(applicationType.ShortName.Value);
                    implementationType.Category.Set(applicationType is IApplicationRecordDataType ? "STRUCTURE" : applicationType is IApplicationArrayDataType ? "ARRAY" : "VALUE");
                    mappingSet.OwningPackage.Elements.Add(implementationType);
                    created++;
                }

                if (implementationType == null)
                {
                    report.UnassignedCount++;
                    continue;
                }

                map.ImplementationDataTypeRef.Set(implementationType);
                assigned++;
            }

            report.MessageRoot = RawMessage.FromText($"{assigned} data type maps assigned, {created} implementation data types created, {report.UnassignedCount} left unassigned.");
            return report;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes
{
    /// <summary>An implementation data type is a classic data type a map and an included data type set may refer to.</summary>
    public partial interface IAbstractImplementationDataType : IDataTypeRefs
    {
    }

    public partial interface IImplementationDataType : SWComponentTemplate.Datatype.DataTypeMapSubtypes.IImplementationDataTypeRef
    {
    }

    public static partial class ImplementationDataTypeExtension
    {
        /// <summary>Whether the computation method comes from the referenced type, is redefined over it, or is the type's own.</summary>
        public static PropertyInheritance GetCompuMethodInheritance(this IImplementationDataType dataType)
        {
            return Inheritance(dataType.GetCompuMethod(), dataType.GetAbstractTypeReference() as IImplementationDataType);
        }

        public static PropertyInheritance GetCompuMethodInheritance(this IImplementationDataTypeElement element)
        {
            return Inheritance(element.GetCompuMethod(), element.GetTypeReference());
        }

        private static PropertyInheritance Inheritance(ICompuMethod own, IImplementationDataType referenced)
        {
            var seen = new HashSet<IImplementationDataType>();
            IImplementationDataType from = referenced;
            while (from != null && from.GetCompuMethod() == null && seen.Add(from))
            {
                from = from.GetAbstractTypeReference() as IImplementationDataType;
            }

            ICompuMethod inherited = from?.GetCompuMethod();
            if (inherited == null)
            {
                return new PropertyInheritance(PropertyInheritanceEnum.NotInherited, string.Empty);
            }

            return own == null
                ? new PropertyInheritance(PropertyInheritanceEnum.Inherited, $"Inherited from '{from.ShortName.Value}': '{inherited.ShortName.Value}'.")
                : new PropertyInheritance(PropertyInheritanceEnum.Redefined, $"Redefines '{inherited.ShortName.Value}' of '{from.ShortName.Value}'.");
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.SWComponentTemplate.Datatype
{
    public partial class AutoAssignmentReport
    {
        /// <summary>A warning naming the implementation data types without a valid category, whose structure is unknown; null when all have one.</summary>
        public static RawMessage TestIdtQuality(IEnumerable<IImplementationDataType> implementationDataTypes)
        {
            List<string> unfit = implementationDataTypes.Where(type => !ImplementationDataTypeInfo.ValidCategories.Contains(type.Category.Value))
                .Select(type => type.ShortName.Value).ToList();
            return unfit.Count == 0 ? null
                : RawMessage.FromText($"These implementation data types have no valid category: {string.Join(", ", unfit)}. Assign anyway?");
        }
    }
}
