// Stand-in for the host application's domain model (what the port prototype dialog and the communication
// specification grid call on ports, components and init value helpers): not part of this project.
using System;
using System.Collections.Generic;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial interface IBaseElement
    {
        /// <summary>The name of the element's kind, as shown to the user.</summary>
        string ElementType { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper
{
    public partial interface IConstantValueHelper
    {
        ElementCheckResult TryCreateGlobal(IAutosarDataType dataType, IARElement component, IPortPrototype port, IIdentifiable dataElement);
        bool CheckCompatibilityToDataType(IAutosarDataType dataType);
        IConstantSpecification TryGetReferenceTarget();
        ElementCheckResult TryMakeConstantReference(IConstantSpecification constantSpecification);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IPortPrototype
    {
        ElementCheckResult TrySetInterface(IPortInterface portInterface);
        bool CheckIsWriteable();
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface ISwcInternalBehavior : IInternalBehavior
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    public partial interface ICompositionSwComponentType : ISwComponentType
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes
{
    /// <summary>What a variable instance ref's target data prototype may refer to: a named element.</summary>
    public partial interface ITargetDataPrototypeRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

    public static partial class PortPrototypeRefDescriptorExtensions
    {
        /// <summary>Sets a variable instance ref's port from what a selection gave as port reference (a port prototype).</summary>
        public static void Set(this IARPropertyDescriptor<IPortPrototype> descriptor, IPortPrototypeRef port)
        {
            descriptor.Set(port as IPortPrototype);
        }
    }
}
