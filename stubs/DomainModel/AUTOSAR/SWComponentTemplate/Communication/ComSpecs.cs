// Stand-in for the host application's domain model (AUTOSAR communication specifications of ports):
// not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Filter;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication
{
    public enum HandleOutOfRangeEnum { NONE, DEFAULT, EXTERNAL_REPLACEMENT, IGNORE, INVALID, SATURATE, REPLACE }

    public enum HandleOutOfRangeStatusEnum { NONE, INDICATE, SILENT }

    /// <summary>The callers name "no timeout handling" both <c>NONE</c> and <c>None</c>: one answer under both names.</summary>
    public enum HandleTimeoutEnum { NONE, None = NONE, REPLACE, REPLACE_BY_TIMEOUT_SUBSTITUTION_VALUE }

    /// <summary>The communication specification of a port for one element of its interface.</summary>
    public partial interface IPortComSpec : IARObject
    {
        /// <summary>Whether the com spec is still valid (its interface element still exists, ...).</summary>
        bool CheckThis(IList<RawMessage> messages = null);
    }

    public partial interface IPPortComSpec : IPortComSpec
    {
    }

    public partial interface IRPortComSpec : IPortComSpec
    {
    }

    public partial interface ITransmissionAcknowledgementRequest : IARObject
    {
        IARPropertyDescriptor<double?> Timeout { get; }
    }

    public partial interface ITransmissionComSpecProps : IARObject
    {
        IARPropertyDescriptor<double?> DataUpdatePeriod { get; }
    }

    public partial interface ISenderComSpec : IPPortComSpec
    {
        ICreateablePropertyDescriptor<ITransmissionAcknowledgementRequest> TransmissionAcknowledge { get; }
        IARPropertyDescriptor<HandleOutOfRangeEnum> HandleOutOfRange { get; }
        ICreateablePropertyDescriptor<IBooleanValueVariationPoint> UsesEndToEndProtection { get; }
        ICreateablePropertyDescriptor<ISwDataDefProps> NetworkRepresentation { get; }
        ICreateablePropertyDescriptor<ITransmissionComSpecProps> TransmissionProps { get; }
        IARPropertyDescriptor<SenderIntentEnum> SenderIntent { get; }
    }

    public partial interface IQueuedSenderComSpec : ISenderComSpec
    {
    }

    public partial interface INonqueuedSenderComSpec : ISenderComSpec
    {
        ICreateablePropertyDescriptor<IValueSpecification> InitValue { get; }
    }

    public partial interface IReceiverComSpec : IRPortComSpec
    {
        ICreateablePropertyDescriptor<IPositiveIntegerValueVariationPoint> MaxDeltaCounterInit { get; }
        IARPropertyDescriptor<uint?> MaxNoNewOrRepeatedData { get; }
        IARPropertyDescriptor<uint?> SyncCounterInit { get; }
        IARPropertyDescriptor<HandleOutOfRangeEnum> HandleOutOfRange { get; }
        IARPropertyDescriptor<HandleOutOfRangeStatusEnum> HandleOutOfRangeStatus { get; }
        ICreateablePropertyDescriptor<IVariableAccess> ReplaceWith { get; }
        ICreateablePropertyDescriptor<IBooleanValueVariationPoint> UsesEndToEndProtection { get; }
        ICreateablePropertyDescriptor<ISwDataDefProps> NetworkRepresentation { get; }
        ICreateablePropertyDescriptor<IReceptionComSpecProps> ReceptionProps { get; }
        IARPropertyDescriptor<ReceiverIntentEnum> ReceiverIntent { get; }
    }

    public partial interface IQueuedReceiverComSpec : IReceiverComSpec
    {
        IARPropertyDescriptor<uint?> QueueLength { get; }
    }

    public partial interface INonqueuedReceiverComSpec : IReceiverComSpec
    {
        IARPropertyDescriptor<HandleTimeoutEnum> HandleTimeoutType { get; }
        IARPropertyDescriptor<bool?> HandleNeverReceived { get; }
        IARPropertyDescriptor<double?> AliveTimeout { get; }
        IARPropertyDescriptor<bool?> EnableUpdate { get; }
        ICreateablePropertyDescriptor<IValueSpecification> InitValue { get; }
        ICreateablePropertyDescriptor<IDataFilter> Filter { get; }
    }

    public partial interface IClientComSpec : IRPortComSpec
    {
        IARPropertyDescriptor<double?> EndToEndCallResponseTimeout { get; }
        IARPropertyDescriptor<ClientIntentEnum> ClientIntent { get; }
        IARPropertyDescriptor<IClientServerOperation> OperationRef { get; }
        IARPropertyDescriptor<AdaptivePlatform.ApplicationDesign.PortInterface.IField> GetterRef { get; }
        IARPropertyDescriptor<AdaptivePlatform.ApplicationDesign.PortInterface.IField> SetterRef { get; }
    }

    public partial interface IServerComSpec : IPPortComSpec
    {
        IARPropertyDescriptor<uint?> QueueLength { get; }
    }

    public partial interface IModeSwitchedAckRequest : IARObject
    {
        IARPropertyDescriptor<double?> Timeout { get; }
    }

    public partial interface IModeSwitchSenderComSpec : IPPortComSpec
    {
        IARPropertyDescriptor<bool?> EnhancedModeApi { get; }
        IARPropertyDescriptor<uint?> QueueLength { get; }
        ICreateablePropertyDescriptor<IModeSwitchedAckRequest> ModeSwitchedAck { get; }
    }

    public partial interface IModeSwitchReceiverComSpec : IRPortComSpec
    {
        IARPropertyDescriptor<bool?> EnhancedModeApi { get; }
        IARPropertyDescriptor<bool?> SupportsAsynchronousModeSwitch { get; }
    }

    public partial interface INvProvideComSpec : IPPortComSpec
    {
        ICreateablePropertyDescriptor<IValueSpecification> RamBlockInitValue { get; }
        ICreateablePropertyDescriptor<IValueSpecification> RomBlockInitValue { get; }
    }

    public partial interface INvRequireComSpec : IRPortComSpec
    {
        ICreateablePropertyDescriptor<IValueSpecification> InitValue { get; }
    }

    public partial interface IParameterProvideComSpec : IPPortComSpec
    {
        ICreateablePropertyDescriptor<IValueSpecification> InitValue { get; }
    }

    public partial interface IParameterRequireComSpec : IRPortComSpec
    {
        ICreateablePropertyDescriptor<IValueSpecification> InitValue { get; }
    }
}
