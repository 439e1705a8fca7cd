// Stand-in for the host application's domain model (AUTOSAR ports: their communication specifications):
// not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface ISwComponentType : IARElement
    {
    }

    public partial interface IAtomicSwComponentType : ISwComponentType
    {
    }

    /// <summary>
    /// A port: its owner is the component type; each Get...ComSpec(x) reads the com spec of the interface
    /// element x (null when there is none), each CreateOrGet...ComSpec(x) makes it when it is missing.
    /// </summary>
    public partial interface IPortPrototype
    {
        new ISwComponentType Owner { get; }

        IClientComSpec GetClientComSpec(IClientServerOperation operation);
        IClientComSpec CreateOrGetClientComSpec(IClientServerOperation operation);
        IServerComSpec GetServerComSpec(IClientServerOperation operation);
        IServerComSpec CreateOrGetServerComSpec(IClientServerOperation operation);

        ISenderComSpec GetSenderComSpec(IVariableDataPrototype dataElement);
        IQueuedSenderComSpec CreateOrGetQueuedSenderComSpec(IVariableDataPrototype dataElement);
        INonqueuedSenderComSpec CreateOrGetNonqueuedSenderComSpec(IVariableDataPrototype dataElement);
        IReceiverComSpec GetReceiverComSpec(IVariableDataPrototype dataElement);
        IQueuedReceiverComSpec CreateOrGetQueuedReceiverComSpec(IVariableDataPrototype dataElement);
        INonqueuedReceiverComSpec CreateOrGetNonqueuedReceiverComSpec(IVariableDataPrototype dataElement);

        IModeSwitchSenderComSpec GetModeSwitchSenderComSpec(IModeDeclarationGroupPrototype modeGroup);
        IModeSwitchSenderComSpec CreateOrGetModeSwitchSenderComSpec(IModeDeclarationGroupPrototype modeGroup);
        IModeSwitchReceiverComSpec GetModeSwitchReceiverComSpec(IModeDeclarationGroupPrototype modeGroup);
        IModeSwitchReceiverComSpec CreateOrGetModeSwitchReceiverComSpec(IModeDeclarationGroupPrototype modeGroup);

        INvProvideComSpec GetNvProvideComSpec(IVariableDataPrototype nvData);
        INvProvideComSpec CreateOrGetNvProvideComSpec(IVariableDataPrototype nvData);
        INvRequireComSpec GetNvRequireComSpec(IVariableDataPrototype nvData);
        INvRequireComSpec CreateOrGetNvRequireComSpec(IVariableDataPrototype nvData);

        IParameterProvideComSpec CreateOrGetParameterProvideComSpec(IParameterDataPrototype parameter);
        IParameterRequireComSpec GetParameterReceiverComSpec(IParameterDataPrototype parameter);
        IParameterRequireComSpec CreateOrGetParameterReceiverComSpec(IParameterDataPrototype parameter);

        IReceiverComSpec GetReceiverComSpec(IField field);
        IQueuedReceiverComSpec CreateOrGetQueuedReceiverComSpec(IField field);
        IFieldSenderComSpec GetAdaptiveFieldSenderComSpec(IField field);
        IFieldSenderComSpec CreateOrGetAdaptiveFieldSenderComSpec(IField field);
        IClientComSpec GetAdaptiveGetterClientComSpec(IField field);
        IClientComSpec CreateOrGetAdaptiveGetterClientComSpec(IField field);
        IClientComSpec GetAdaptiveSetterClientComSpec(IField field);
        IClientComSpec CreateOrGetAdaptiveSetterClientComSpec(IField field);
        IPersistencyDataRequiredComSpec GetPersistencyDataRequiredComSpec(IPersistencyDataElement dataElement);
        IPersistencyDataRequiredComSpec CreateOrGetPersistencyDataRequiredComSpec(IPersistencyDataElement dataElement);
    }
}
