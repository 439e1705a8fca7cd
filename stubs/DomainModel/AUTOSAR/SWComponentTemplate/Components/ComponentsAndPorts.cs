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

    public partial interface IAbstractProvidedPortPrototype : IPortPrototype, POperationInAtomicSwcInstanceRefSubtypes.IContextPPortRef,
        PModeGroupInAtomicSwcInstanceRefSubtypes.IContextPPortRef
    {
    }

    public partial interface IAbstractRequiredPortPrototype : IPortPrototype, RVariableInAtomicSwcInstanceRefSubtypes.IContextRPortRef,
        RModeGroupInAtomicSWCInstanceRefSubtypes.IContextRPortRef, ROperationInAtomicSwcInstanceRefSubtypes.IContextRPortRef, RModeInAtomicSwcInstanceRefSubtypes.IContextPortRef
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

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IParameterSwComponentType : ISwComponentType
    {
    }

    public partial interface INvBlockSwComponentType : IAtomicSwComponentType
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    /// <summary>The symbol properties of an atomic component (its symbol in the generated code).</summary>
    public partial interface ISymbolProps : IARObject
    {
    }

    public partial interface IAtomicSwComponentType
    {
        ICreateablePropertyDescriptor<ISymbolProps> SymbolProps { get; }

        /// <summary>The component's symbol: the symbol of its symbol properties.</summary>
        string Symbol();

        ElementCheckResult TrySetSymbol(string symbol);
    }

    public partial interface INvBlockSwComponentType
    {
        ICreateableListDescriptor<INvBlockDescriptor> NvBlockDescriptors { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    public partial interface ISwcInternalBehavior
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    /// <summary>Adds a port of the named kind to a component's port list (owned by the component).</summary>
    public static partial class PortListExtensions
    {
        public static IPPortPrototype AddNewPPortPrototype(this ICreateableListDescriptor<IPortPrototype> ports, bool commitTransaction = true) => ports.AddNewOfKind<IPortPrototype, IPPortPrototype>();

        public static IRPortPrototype AddNewRPortPrototype(this ICreateableListDescriptor<IPortPrototype> ports, bool commitTransaction = true) => ports.AddNewOfKind<IPortPrototype, IRPortPrototype>();

        public static IPRPortPrototype AddNewPRPortPrototype(this ICreateableListDescriptor<IPortPrototype> ports, bool commitTransaction = true) => ports.AddNewOfKind<IPortPrototype, IPRPortPrototype>();

        public static ElementCheckResult TryAddNewPPortPrototype(this ICreateableListDescriptor<IPortPrototype> ports, out IPPortPrototype port, bool commitTransaction = true)
        {
            port = ports.AddNewPPortPrototype(commitTransaction);
            return ElementCheckResult.Empty;
        }

        /// <summary>Adds a new element of kind <typeparamref name="TItem"/> owned by the list's element.</summary>
        internal static TItem AddNewOfKind<TList, TItem>(this ICreateableListDescriptor<TList> list) where TItem : class, TList
        {
            TItem item = ElementFactory.CreateOwned<TItem>((list as ListDescriptor<TList>)?.Owner);
            list.Add(item);
            return item;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    /// <summary>Adds a connector of the named kind to a composition's connector list (owned by the composition).</summary>
    public static partial class ConnectorListExtensions
    {
        public static ElementCheckResult TryAddNewAssemblySwConnector(this ICreateableListDescriptor<ISwConnector> connectors, out IAssemblySwConnector connector, bool commitTransaction = true)
        {
            connector = connectors.AddNewOfKind<ISwConnector, IAssemblySwConnector>();
            return ElementCheckResult.Empty;
        }

        public static ElementCheckResult TryAddNewDelegationSwConnector(this ICreateableListDescriptor<ISwConnector> connectors, out IDelegationSwConnector connector, bool commitTransaction = true)
        {
            connector = connectors.AddNewOfKind<ISwConnector, IDelegationSwConnector>();
            return ElementCheckResult.Empty;
        }

        public static ElementCheckResult TryAddNewPassThroughSwConnector(this ICreateableListDescriptor<ISwConnector> connectors, out IPassThroughSwConnector connector, bool commitTransaction = true)
        {
            connector = connectors.AddNewOfKind<ISwConnector, IPassThroughSwConnector>();
            return ElementCheckResult.Empty;
        }
    }
}
