// Stand-in for the host application's domain model (AUTOSAR port interfaces and port interface mappings):
// not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    public partial interface IPortInterface : IIdentifiable
    {
        ICreateablePropertyDescriptor<IBooleanValueVariationPoint> IsService { get; }
        IARPropertyDescriptor<ServiceProviderEnum> ServiceKind { get; }
    }

    public partial interface IDataInterface : IPortInterface
    {
    }

    public partial interface IClientServerInterface : IPortInterface
    {
        ICreateableListDescriptor<IApplicationError> PossibleErrors { get; }
    }

    public partial interface IApplicationError : IIdentifiable
    {
        IARPropertyDescriptor<int?> ErrorCode { get; }
    }

    public enum ArgumentDirectionEnum { IN, INOUT, OUT }

    public enum ServerArgumentImplPolicyEnum { USE_ARGUMENT_TYPE, USE_ARRAY_BASE_TYPE, USE_POINTER_TO_BASE_TYPE, USE_VOID }

    public partial interface IArgumentDataPrototype : IAutosarDataPrototype, AUTOSAR.DataDictionary.IHasSwDataDefProps
    {
        IARPropertyDescriptor<ArgumentDirectionEnum> Direction { get; }
        IARPropertyDescriptor<ServerArgumentImplPolicyEnum> ServerArgumentImplPolicy { get; }

        /// <summary>Whether the argument belongs to a classic (not adaptive) interface.</summary>
        bool IsClassic();
    }

    public partial interface IClientServerOperation : IIdentifiable
    {
        ICreateableListDescriptor<IArgumentDataPrototype> Arguments { get; }
        IARListDescriptor<IApplicationError> PossibleErrorRefs { get; }
        IARListDescriptor<AdaptivePlatform.ApplicationDesign.PortInterface.IApApplicationError> PossibleApErrorRefs { get; }
        IARListDescriptor<AdaptivePlatform.ApplicationDesign.PortInterface.IApApplicationErrorSet> PossibleApErrorSetRefs { get; }
        IARPropertyDescriptor<bool?> FireAndForget { get; }

        /// <summary>Moves the argument one place up; its new index, or -1 when it was not moved.</summary>
        int MoveUpArgument(IArgumentDataPrototype argument);

        /// <summary>Moves the argument one place down; its new index, or -1 when it was not moved.</summary>
        int MoveDownArgument(IArgumentDataPrototype argument);

        /// <summary>Adds to <paramref name="messages"/> why this operation cannot be mapped to <paramref name="other"/>.</summary>
        void CheckIsCompatible(IClientServerOperation other, List<RawMessage> messages, IPortInterfaceMapping interfaceMapping, IClientServerOperationMapping operationMapping);
    }

    public partial interface IInvalidationPolicy : IARObject
    {
        IARPropertyDescriptor<IVariableDataPrototype> DataElementRef { get; }
        IARPropertyDescriptor<HandleInvalidEnum> HandleInvalid { get; }
    }

    public partial interface IPortInterfaceMappingSet : IIdentifiable
    {
        ICreateableListDescriptor<IPortInterfaceMapping> PortInterfaceMappings { get; }
    }

    public partial interface IPortInterfaceMapping : IIdentifiable
    {
        /// <summary>The name of the element's kind.</summary>
        string ElementType { get; }
    }

    public partial interface IClientServerInterfaceMapping : IPortInterfaceMapping
    {
        ICreateableListDescriptor<IClientServerOperationMapping> OperationMappings { get; }
    }

    public partial interface IClientServerOperationMapping : IARObject
    {
        IARReferenceDescriptor<IClientServerOperation> FirstOperationRef { get; }
        IARReferenceDescriptor<IClientServerOperation> SecondOperationRef { get; }
    }

    public partial interface IModeInterfaceMapping : IPortInterfaceMapping
    {
    }

    public partial interface ITriggerInterfaceMapping : IPortInterfaceMapping
    {
        ICreateableListDescriptor<ITriggerMapping> TriggerMappings { get; }
    }

    public partial interface ITriggerMapping : IARObject
    {
        IARReferenceDescriptor<ITrigger> FirstTriggerRef { get; }
        IARReferenceDescriptor<ITrigger> SecondTriggerRef { get; }
    }

    public partial interface IVariableAndParameterInterfaceMapping : IPortInterfaceMapping
    {
        ICreateableListDescriptor<IDataPrototypeMapping> DataMappings { get; }
    }

    public partial interface IDataPrototypeMapping : IARObject
    {
        IARReferenceDescriptor<IFirstDataPrototypeRef> FirstDataPrototypeRef { get; }
        IARReferenceDescriptor<ISecondDataPrototypeRef> SecondDataPrototypeRef { get; }
        ICreateableListDescriptor<ISubElementMapping> SubElementMappings { get; }
    }

    public partial interface ISubElementMapping : IARObject
    {
        ICreateableListDescriptor<ISubElementRef> FirstElements { get; }
        ICreateableListDescriptor<ISubElementRef> SecondElements { get; }

        /// <summary>Adds to <paramref name="messages"/> why the mapped sub-elements do not fit each other.</summary>
        void CheckIsCompatible(List<RawMessage> messages, IAutosarDataPrototype firstDataPrototype, IAutosarDataPrototype secondDataPrototype,
            object firstContext, object secondContext, bool checkChildren);
    }

    /// <summary>One side of a sub-element mapping: an element inside the type of a data prototype.</summary>
    public partial interface ISubElementRef : IARObject
    {
        /// <summary>Why the reference does not fit <paramref name="dataPrototype"/>; null when it fits.</summary>
        RawMessage CheckConsistency(IAutosarDataPrototype dataPrototype);
    }

    public partial interface IImplementationDataTypeSubElementRef : ISubElementRef
    {
    }

    public partial interface IApplicationCompositeDataTypeSubElementRef : ISubElementRef
    {
    }

    /// <summary>Adding the kinds of elements that the lists of these elements hold.</summary>
    public static partial class PortInterfaceListExtensions
    {
        public static IClientServerInterfaceMapping AddNewClientServerInterfaceMapping(this ICreateableListDescriptor<IPortInterfaceMapping> list)
        {
            return AddNew<IPortInterfaceMapping, IClientServerInterfaceMapping>(list);
        }

        public static IModeInterfaceMapping AddNewModeInterfaceMapping(this ICreateableListDescriptor<IPortInterfaceMapping> list)
        {
            return AddNew<IPortInterfaceMapping, IModeInterfaceMapping>(list);
        }

        public static ITriggerInterfaceMapping AddNewTriggerInterfaceMapping(this ICreateableListDescriptor<IPortInterfaceMapping> list)
        {
            return AddNew<IPortInterfaceMapping, ITriggerInterfaceMapping>(list);
        }

        public static IVariableAndParameterInterfaceMapping AddNewVariableAndParameterInterfaceMapping(this ICreateableListDescriptor<IPortInterfaceMapping> list)
        {
            return AddNew<IPortInterfaceMapping, IVariableAndParameterInterfaceMapping>(list);
        }

        public static IImplementationDataTypeSubElementRef AddNewImplementationDataTypeSubElementRef(this ICreateableListDescriptor<ISubElementRef> list)
        {
            return AddNew<ISubElementRef, IImplementationDataTypeSubElementRef>(list);
        }

        public static IApplicationCompositeDataTypeSubElementRef AddNewApplicationCompositeDataTypeSubElementRef(this ICreateableListDescriptor<ISubElementRef> list)
        {
            return AddNew<ISubElementRef, IApplicationCompositeDataTypeSubElementRef>(list);
        }

        /// <summary>Makes an element of kind <typeparamref name="TNew"/> owned by the list's element and adds it.</summary>
        private static TNew AddNew<TItem, TNew>(ICreateableListDescriptor<TItem> list)
            where TNew : class, TItem
        {
            TNew item = ElementFactory.CreateOwned<TNew>((list as ListDescriptor<TItem>)?.Owner);
            list.Add(item);
            return item;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes
{
    /// <summary>What the first data prototype reference of a data prototype mapping may point to.</summary>
    public partial interface IFirstDataPrototypeRef : IAutosarDataPrototype
    {
        /// <summary>Adds to <paramref name="messages"/> why this data prototype cannot be mapped to <paramref name="other"/>.</summary>
        void CheckIsCompatible(ISecondDataPrototypeRef other, List<RawMessage> messages, bool checkChildren, IDataPrototypeMapping mapping,
            object firstContext, object secondContext);
    }

    /// <summary>What the second data prototype reference of a data prototype mapping may point to.</summary>
    public partial interface ISecondDataPrototypeRef : IAutosarDataPrototype
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface
{
    public partial interface IApApplicationErrorDomain : IIdentifiable
    {
    }

    public partial interface IApApplicationError : IIdentifiable
    {
        IARPropertyDescriptor<int?> ErrorCode { get; }
        IARPropertyDescriptor<IApApplicationErrorDomain> ErrorDomainRef { get; }
    }

    public partial interface IApApplicationErrorSet : IIdentifiable
    {
        IARListDescriptor<IApApplicationError> ApApplicationErrorRefs { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.CppImplementationDataType
{
    public partial interface ICppImplementationDataType : IIdentifiable, SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes.ITypeTref
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds
{
    public enum ServiceProviderEnum
    {
        ANY_STANDARDIZED, BASIC_SOFTWARE_MODE_MANAGER, COM_MANAGER, CRYPTO_SERVICE_MANAGER, DEFAULT_ERROR_TRACER,
        DIAGNOSTIC_COMMUNICATION_MANAGER, DIAGNOSTIC_EVENT_MANAGER, ECU_MANAGER, FUNCTION_INHIBITION_MANAGER,
        NON_VOLATILE_RAM_MANAGER, OPERATING_SYSTEM, WATCHDOG_MANAGER
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling
{
    /// <summary>A boolean that may depend on variant conditions.</summary>
    public partial interface IBooleanValueVariationPoint : IARObject
    {
        /// <summary>The value for the current variant.</summary>
        bool? CalculatedValue();
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration
{
    public partial interface IModeDeclarationGroupPrototype : IIdentifiable
    {
        /// <summary>Deletes the element after asking the user where needed; whether it was deleted.</summary>
        bool DeleteForComfortableAccess();
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CommonStructure.ImplementationDataType
{
    /// <summary>An element inside a composite data type.</summary>
    public partial interface ICompositeElementRef
    {
        string GetPath();
    }

    /// <summary>Refers to one element inside a composite data type.</summary>
    public partial class CompositeElementRef : ICompositeElementRef
    {
        public CompositeElementRef(IIdentifiable element)
        {
            Element = element;
        }

        internal IIdentifiable Element { get; }

        /// <summary>The short names from the outermost owner with a short name down to the element, joined by '.'.</summary>
        public string GetPath()
        {
            var names = new List<string>();
            for (IBaseElement current = Element; current is IReferrable referrable; current = current.Owner)
            {
                names.Insert(0, referrable.ShortName.Value);
            }

            return string.Join(".", names);
        }
    }
}
