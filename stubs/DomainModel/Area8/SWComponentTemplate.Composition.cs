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
    }

    public partial interface ISwConnector : IIdentifiable
    {
        IARPropertyDescriptor<IMappingRef> MappingRef { get; }
    }

    public partial interface IPortInCompositionTypeInstanceRef : IARObject
    {
        IARPropertyDescriptor<ISwComponentPrototype> ContextComponentRef { get; }
    }

    public partial interface IPPortInCompositionInstanceRef : IPortInCompositionTypeInstanceRef
    {
        IARPropertyDescriptor<IAbstractProvidedPortPrototype> TargetPPortRef { get; }
    }

    public partial interface IRPortInCompositionInstanceRef : IPortInCompositionTypeInstanceRef
    {
        IARPropertyDescriptor<IAbstractRequiredPortPrototype> TargetRPortRef { get; }
    }

    public partial interface IAssemblySwConnector : ISwConnector
    {
        ICreateablePropertyDescriptor<IPPortInCompositionInstanceRef> ProviderIref { get; }
        ICreateablePropertyDescriptor<IRPortInCompositionInstanceRef> RequesterIref { get; }
    }

    public partial interface IDelegationSwConnector : ISwConnector
    {
        ICreateablePropertyDescriptor<IPortInCompositionTypeInstanceRef> InnerPortIref { get; }
        IARPropertyDescriptor<IPortPrototype> OuterPortRef { get; }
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
