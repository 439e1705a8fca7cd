// Stand-in for the host application's domain model (AUTOSAR adaptive platform: service and persistency
// interfaces, their com specs): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface
{
    public partial interface IField : IAutosarDataPrototype
    {
        IARPropertyDescriptor<bool?> HasGetter { get; }
        IARPropertyDescriptor<bool?> HasSetter { get; }
        IARPropertyDescriptor<bool?> HasNotifier { get; }
    }

    public partial interface IServiceInterface : IPortInterface
    {
        IARListDescriptor<IClientServerOperation> Methods { get; }
        IARListDescriptor<IField> Fields { get; }
        IARListDescriptor<IVariableDataPrototype> Events { get; }
    }

    public partial interface IPersistencyDataElement : IAutosarDataPrototype
    {
    }

    public partial interface IPersistencyKeyValueStorageInterface : IPortInterface
    {
        IARListDescriptor<IPersistencyDataElement> DataElements { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec
{
    public enum SenderIntentEnum { NONE, EVENT, FIELD_NOTIFIER }

    public enum ClientIntentEnum { NOT_SET, GETTER_CALL, METHOD_CALL, SETTER_CALL }

    public enum ReceiverIntentEnum { NOT_SET, EVENT, FIELD_NOTIFIER }

    public partial interface IReceptionComSpecProps : GenericStructure.GeneralTemplateClasses.IARObject
    {
        IARPropertyDescriptor<double?> DataUpdatePeriod { get; }
    }

    public partial interface IFieldSenderComSpec : ISenderComSpec
    {
        ICreateablePropertyDescriptor<IValueSpecification> InitValue { get; }
    }

    public partial interface IPersistencyDataComSpec : IPortComSpec
    {
    }

    public partial interface IPersistencyDataRequiredComSpec : IPersistencyDataComSpec, IRPortComSpec
    {
        ICreateablePropertyDescriptor<IValueSpecification> InitValue { get; }
    }
}
