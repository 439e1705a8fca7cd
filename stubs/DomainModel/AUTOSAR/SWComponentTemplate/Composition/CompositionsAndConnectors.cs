// Stand-in for the host application's domain model (AUTOSAR compositions and connectors): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwComponentPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwConnectorSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    public partial interface ISwComponentPrototype : IIdentifiable
    {
        IARPropertyDescriptor<ISwComponentType> TypeTref { get; }
        ElementCheckResult TrySetTypeTref(ISwComponentType value);
    }

    public partial interface ICompositionSwComponentType : ISwComponentType
    {
        ICreateableListDescriptor<ISwComponentPrototype> Components { get; }
        ICreateableListDescriptor<ISwConnector> Connectors { get; }
    }

    public partial interface ISwConnector : IIdentifiable
    {
        IARPropertyDescriptor<IMappingRef> MappingRef { get; }
    }

    public partial interface IPortInCompositionTypeInstanceRef : IARObject
    {
        IARPropertyDescriptor<ISwComponentPrototype> ContextComponentRef { get; }
        ISwComponentPrototype GetComponentPrototype();
        IPortPrototype GetPortPrototype();
    }

    public partial interface IPPortInCompositionInstanceRef : IPortInCompositionTypeInstanceRef
    {
        IARPropertyDescriptor<PPortInCompositionInstanceRefSubtypes.ITargetPPortRef> TargetPPortRef { get; }
    }

    public partial interface IRPortInCompositionInstanceRef : IPortInCompositionTypeInstanceRef
    {
        IARPropertyDescriptor<RPortInCompositionInstanceRefSubtypes.ITargetRPortRef> TargetRPortRef { get; }
    }

    public partial interface IAssemblySwConnector : ISwConnector
    {
        ICreateablePropertyDescriptor<IPPortInCompositionInstanceRef> ProviderIref { get; }
        ICreateablePropertyDescriptor<IRPortInCompositionInstanceRef> RequesterIref { get; }
    }

    public partial interface IDelegationSwConnector : ISwConnector
    {
        ICreateablePropertyDescriptor<IPortInCompositionTypeInstanceRef> InnerPortIref { get; }
        IARPropertyDescriptor<DelegationSwConnectorSubtypes.IOuterPortRef> OuterPortRef { get; }
    }

    public partial interface IPassThroughSwConnector : ISwConnector
    {
        IARPropertyDescriptor<IAbstractProvidedPortPrototype> ProvidedOuterPortRef { get; }
        IARPropertyDescriptor<IAbstractRequiredPortPrototype> RequiredOuterPortRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwComponentPrototypeSubtypes
{
    /// <summary>What the type reference of a component prototype may point to.</summary>
    public partial interface ITypeTref : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwConnectorSubtypes
{
    /// <summary>What the mapping reference of a connector may point to.</summary>
    public partial interface IMappingRef : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.PPortInCompositionInstanceRefSubtypes
{
    /// <summary>The ports a provided-port instance reference may target.</summary>
    public partial interface ITargetPPortRef : IPortPrototype
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.RPortInCompositionInstanceRefSubtypes
{
    /// <summary>The ports a required-port instance reference may target.</summary>
    public partial interface ITargetRPortRef : IPortPrototype
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.DelegationSwConnectorSubtypes
{
    /// <summary>The ports a delegation connector may name as its outer port.</summary>
    public partial interface IOuterPortRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    /// <summary>Makes the inner port reference of a delegation connector of the given kind.</summary>
    public static partial class PortInCompositionInstanceRefDescriptorExtensions
    {
        public static IPPortInCompositionInstanceRef SetNewPPortInCompositionInstanceRef(this ICreateablePropertyDescriptor<IPortInCompositionTypeInstanceRef> descriptor, bool commitTransaction = true)
        {
            return SetNew<IPPortInCompositionInstanceRef>(descriptor);
        }

        public static IRPortInCompositionInstanceRef SetNewRPortInCompositionInstanceRef(this ICreateablePropertyDescriptor<IPortInCompositionTypeInstanceRef> descriptor, bool commitTransaction = true)
        {
            return SetNew<IRPortInCompositionInstanceRef>(descriptor);
        }

        private static T SetNew<T>(ICreateablePropertyDescriptor<IPortInCompositionTypeInstanceRef> descriptor) where T : class, IPortInCompositionTypeInstanceRef
        {
            T value = ElementFactory.CreateOwned<T>((descriptor as PropertyDescriptor<IPortInCompositionTypeInstanceRef>)?.Owner);
            descriptor.Set(value);
            return value;
        }
    }
}
