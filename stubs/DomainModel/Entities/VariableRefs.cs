// Stand-in for the host application's domain model under its older namespace names (torneTec.SystemDesk.Entities.*),
// which some runnable grid rows still import: not part of this project. Each older element is also an element of
// the current names, so the rows read the same short names and descriptions.
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;

namespace torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses
{
    public partial interface IReferrable : DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable
    {
    }

    public partial interface IIdentifiable : DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable
    {
        IARPropertyDescriptor<string> Description { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components
{
    public partial interface IPPortPrototype : IPortPrototype
    {
    }

    public partial interface IRPortPrototype : IPortPrototype
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype
{
    public partial interface IAutosarDataType : IIdentifiable
    {
    }

    public partial interface IVariableDataPrototype : IIdentifiable
    {
        IARPropertyDescriptor<IAutosarDataType> TypeTref { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface IAutosarVariableRef
    {
        ICreateablePropertyDescriptor<IVariableInAtomicSWCTypeInstanceRef> AutosarVariableIref { get; }
    }

    public partial interface IVariableInAtomicSWCTypeInstanceRef : EntityFoundation.Core.IBaseElement
    {
        IARPropertyDescriptor<IPortPrototype> PortPrototypeRef { get; }
        IARPropertyDescriptor<IIdentifiable> TargetDataPrototypeRef { get; }
    }
}
