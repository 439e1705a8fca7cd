// Stand-in for the host application's domain model (AUTOSAR software components and ports): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PPortPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PRPortPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RPortPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwComponentPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface ISwComponentType : IIdentifiable, ITypeTref
    {
    }

    public partial interface IPortPrototype : IIdentifiable, Composition.DelegationSwConnectorSubtypes.IOuterPortRef
    {
        IPortInterface GetInterface();
    }

    public partial interface IAbstractProvidedPortPrototype : IPortPrototype
    {
    }

    public partial interface IAbstractRequiredPortPrototype : IPortPrototype
    {
    }

    public partial interface IPPortPrototype : IAbstractProvidedPortPrototype, Composition.PPortInCompositionInstanceRefSubtypes.ITargetPPortRef
    {
        IARPropertyDescriptor<IProvidedInterfaceTref> ProvidedInterfaceTref { get; }
    }

    public partial interface IRPortPrototype : IAbstractRequiredPortPrototype, Composition.RPortInCompositionInstanceRefSubtypes.ITargetRPortRef
    {
        IARPropertyDescriptor<IRequiredInterfaceTref> RequiredInterfaceTref { get; }
    }

    public partial interface IPRPortPrototype : IAbstractProvidedPortPrototype, IAbstractRequiredPortPrototype,
        Composition.PPortInCompositionInstanceRefSubtypes.ITargetPPortRef, Composition.RPortInCompositionInstanceRefSubtypes.ITargetRPortRef
    {
        IARPropertyDescriptor<IProvidedRequiredInterfaceTref> ProvidedRequiredInterfaceTref { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PPortPrototypeSubtypes
{
    /// <summary>What the interface reference of a provided port may point to.</summary>
    public partial interface IProvidedInterfaceTref : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RPortPrototypeSubtypes
{
    /// <summary>What the interface reference of a required port may point to.</summary>
    public partial interface IRequiredInterfaceTref : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PRPortPrototypeSubtypes
{
    /// <summary>What the interface reference of a provided-required port may point to.</summary>
    public partial interface IProvidedRequiredInterfaceTref : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PPortPrototypeSubtypes;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PRPortPrototypeSubtypes;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RPortPrototypeSubtypes;

    public partial interface IPortInterface : IIdentifiable, IProvidedInterfaceTref, IRequiredInterfaceTref, IProvidedRequiredInterfaceTref
    {
    }
}
