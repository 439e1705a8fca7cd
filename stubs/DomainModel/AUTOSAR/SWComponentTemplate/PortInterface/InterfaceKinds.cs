// Stand-in for the host application's domain model (AUTOSAR port interfaces): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    public partial interface IPortInterface : IIdentifiable
    {
    }

    public partial interface IDataInterface : IPortInterface
    {
    }

    public partial interface ISenderReceiverInterface : IDataInterface
    {
    }

    public partial interface INvDataInterface : IDataInterface
    {
    }

    public partial interface IModeSwitchInterface : IPortInterface
    {
    }

    public partial interface ITriggerInterface : IPortInterface
    {
        ICreateableListDescriptor<ITrigger> Triggers { get; }
    }

    public partial interface IClientServerInterface : IPortInterface
    {
        ICreateableListDescriptor<IClientServerOperation> Operations { get; }
    }

    public partial interface IClientServerOperation : IIdentifiable
    {
    }
}
