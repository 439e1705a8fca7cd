// Stand-in for the host application's domain model under its older namespace names (torneTec.SystemDesk.Entities.*),
// which some selection dialogs still import: not part of this project. Declarations only; each element of the older
// names is also an element of the current ones (IBaseElement), so ElementFactory makes and owns them alike; the current
// root, packages and implementation data types are also elements of the older names, so an older dialog reads a current model.
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Entities.EntityFoundation.Core
{
    public partial interface IBaseElement : DomainModel.EntityFoundation.Core.IBaseElement
    {
    }

    public partial interface ICreateableListDescriptor<T> : DomainModel.EntityFoundation.EntityDescriptors.ICreateableListDescriptor<T>
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    internal partial class ListDescriptor<T> : Entities.EntityFoundation.Core.ICreateableListDescriptor<T>
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses
{
    public partial interface IReferrable : IBaseElement
    {
    }

    public partial interface IIdentifiable : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components
{
    public partial interface IPortPrototype : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype
{
    public partial interface IVariableDataPrototype : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface ISwcInternalBehavior : IIdentifiable
    {
        ICreateableListDescriptor<IVariableDataPrototype> ExplicitInterRunnableVariables { get; }
        ICreateableListDescriptor<IVariableDataPrototype> ImplicitInterRunnableVariables { get; }
    }

    public partial interface IRunnableEntity : IIdentifiable
    {
        ICreateableListDescriptor<IVariableAccess> ReadLocalVariables { get; }
        ICreateableListDescriptor<IVariableAccess> WrittenLocalVariables { get; }
    }

    public partial interface IVariableAccess : IIdentifiable
    {
        DomainModel.EntityFoundation.EntityDescriptors.ICreateablePropertyDescriptor<IAutosarVariableRef> AccessedVariable { get; }
    }

    public partial interface IAutosarVariableRef : IBaseElement
    {
        DomainModel.EntityFoundation.EntityDescriptors.IARPropertyDescriptor<IVariableDataPrototype> LocalVariableRef { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses
{
    public partial interface IReferrable : DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable
    {
    }

    public partial interface IIdentifiable : DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable
    {
    }

    /// <summary>A package (the current packages are packages of this name too): its packages and elements, as read under the older name.</summary>
    public partial interface IARPackage : IIdentifiable
    {
        System.Collections.Generic.IReadOnlyCollection<IARPackage> ArPackages { get; }
        System.Collections.Generic.IEnumerable<DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable> Elements { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure
{
    /// <summary>The root of a model (the current root is a root of this name too), as read under the older name.</summary>
    public partial interface IAUTOSAR : IBaseElement
    {
        System.Collections.Generic.IReadOnlyCollection<IARPackage> ArPackages { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure
{
    public partial interface IAutosar : Entities.AUTOSAR403.AutosarTopLevelStructure.IAUTOSAR
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public partial interface IARPackage : Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IARPackage
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes
{
    public partial interface IImplementationDataType : Entities.AUTOSAR403.CommonStructure.ImplementationDataTypes.IImplementationDataType
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial interface IProject
    {
        /// <summary>The root of the project's model (older name).</summary>
        EntityDescriptors.IARPropertyDescriptor<Entities.AUTOSAR403.AutosarTopLevelStructure.IAUTOSAR> RootAUTOSAR { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ImplementationDataTypes
{
    public partial interface IImplementationDataType : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface
{
    public partial interface IPortInterface : IIdentifiable
    {
    }

    public partial interface ISenderReceiverInterface : IPortInterface
    {
        ICreateableListDescriptor<IVariableDataPrototype> DataElements { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components
{
    public partial interface ISwComponentType : IIdentifiable
    {
        ICreateableListDescriptor<IPortPrototype> Ports { get; }
    }

    public partial interface IRPortPrototype : IPortPrototype
    {
        DomainModel.EntityFoundation.EntityDescriptors.IARPropertyDescriptor<PortInterface.IPortInterface> RequiredInterfaceTref { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface IRunnableEntity
    {
        ICreateableListDescriptor<IVariableAccess> DataReceivePointByValues { get; }
        ICreateableListDescriptor<IExclusiveArea> CanEnterExclusiveAreaRefs { get; }
        ICreateableListDescriptor<IExclusiveArea> RunsInsideExclusiveAreaRefs { get; }
    }

    public partial interface IExclusiveArea : IIdentifiable
    {
    }

    public partial interface ISwcInternalBehavior
    {
        ICreateableListDescriptor<IExclusiveArea> ExclusiveAreas { get; }
    }

    public partial interface IPortDefinedArgumentValue : IBaseElement
    {
        DomainModel.EntityFoundation.EntityDescriptors.IARPropertyDescriptor<CommonStructure.ImplementationDataTypes.IImplementationDataType> ValueTypeTref { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface IRTEEvent : IIdentifiable
    {
        DomainModel.EntityFoundation.EntityDescriptors.IARPropertyDescriptor<IRunnableEntity> StartOnEventRef { get; }
    }

    public partial interface IWaitPoint : IIdentifiable
    {
        /// <summary>The event the wait point waits on.</summary>
        DomainModel.EntityFoundation.EntityDescriptors.IARPropertyDescriptor<IRTEEvent> TriggerRef { get; }
    }

    public partial interface IRunnableEntity
    {
        ICreateableListDescriptor<IWaitPoint> WaitPoints { get; }
    }
}
