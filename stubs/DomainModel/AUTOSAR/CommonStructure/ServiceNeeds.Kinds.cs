// Stand-in for the host application's domain model (the kinds of service needs, RTE events and system condition
// values an internal behavior can get, and the host's ways to make one): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds
{
    public partial interface IBswMgrNeeds : IServiceNeeds
    {
    }

    public partial interface IComMgrUserNeeds : IServiceNeeds
    {
    }

    public partial interface ICryptoCertificateKeySlotNeeds : IServiceNeeds
    {
    }

    public partial interface ICryptoKeyManagementNeeds : IServiceNeeds
    {
    }

    public partial interface ICryptoServiceJobNeeds : IServiceNeeds
    {
    }

    public partial interface ICryptoServiceNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticClearConditionNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticCommunicationManagerNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticComponentNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticControlNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticEnableConditionNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticEventInfoNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticEventManagerNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticEventNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticGenericUdsNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticIndicatorNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticIoControlNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticOperationCycleNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticRequestFileTransferNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticRoutineNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticStorageConditionNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticUploadDownloadNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticValueNeeds : IServiceNeeds
    {
    }

    public partial interface IDiagnosticsCommunicationSecurityNeeds : IServiceNeeds
    {
    }

    public partial interface IDltUserNeeds : IServiceNeeds
    {
    }

    public partial interface IDoIpActivationLineNeeds : IServiceNeeds
    {
    }

    public partial interface IDoIpGidNeeds : IServiceNeeds
    {
    }

    public partial interface IDoIpGidSynchronizationNeeds : IServiceNeeds
    {
    }

    public partial interface IDoIpPowerModeStatusNeeds : IServiceNeeds
    {
    }

    public partial interface IDoIpRoutingActivationAuthenticationNeeds : IServiceNeeds
    {
    }

    public partial interface IDoIpRoutingActivationConfirmationNeeds : IServiceNeeds
    {
    }

    public partial interface IDtcStatusChangeNotificationNeeds : IServiceNeeds
    {
    }

    public partial interface IEcuStateMgrUserNeeds : IServiceNeeds
    {
    }

    public partial interface IErrorTracerNeeds : IServiceNeeds
    {
    }

    public partial interface IFunctionInhibitionAvailabilityNeeds : IServiceNeeds
    {
    }

    public partial interface IFunctionInhibitionNeeds : IServiceNeeds
    {
    }

    public partial interface IFurtherActionByteNeeds : IServiceNeeds
    {
    }

    public partial interface IGlobalSupervisionNeeds : IServiceNeeds
    {
    }

    public partial interface IHardwareTestNeeds : IServiceNeeds
    {
    }

    public partial interface IIdsMgrCustomTimestampNeeds : IServiceNeeds
    {
    }

    public partial interface IIdsMgrNeeds : IServiceNeeds
    {
    }

    public partial interface IIndicatorStatusNeeds : IServiceNeeds
    {
    }

    public partial interface IJ1939DcmDm19Support : IServiceNeeds
    {
    }

    public partial interface IJ1939RmIncomingRequestServiceNeeds : IServiceNeeds
    {
    }

    public partial interface IJ1939RmOutgoingRequestServiceNeeds : IServiceNeeds
    {
    }

    public partial interface IObdControlServiceNeeds : IServiceNeeds
    {
    }

    public partial interface IObdInfoServiceNeeds : IServiceNeeds
    {
    }

    public partial interface IObdMonitorServiceNeeds : IServiceNeeds
    {
    }

    public partial interface IObdPidServiceNeeds : IServiceNeeds
    {
    }

    public partial interface IObdRatioDenominatorNeeds : IServiceNeeds
    {
    }

    public partial interface IObdRatioServiceNeeds : IServiceNeeds
    {
    }

    public partial interface ISecureOnBoardCommunicationNeeds : IServiceNeeds
    {
    }

    public partial interface ISupervisedEntityCheckpointNeeds : IServiceNeeds
    {
    }

    public partial interface ISupervisedEntityNeeds : IServiceNeeds
    {
    }

    public partial interface ISyncTimeBaseMgrUserNeeds : IServiceNeeds
    {
    }

    public partial interface IV2xDataManagerNeeds : IServiceNeeds
    {
    }

    public partial interface IV2xFacUserNeeds : IServiceNeeds
    {
    }

    public partial interface IV2xMUserNeeds : IServiceNeeds
    {
    }

    public partial interface IVendorSpecificServiceNeeds : IServiceNeeds
    {
    }

    public partial interface IWarningIndicatorRequestedBitNeeds : IServiceNeeds
    {
    }

    public partial interface INvBlockNeeds : IServiceNeeds
    {
    }

    /// <summary>The host's ways to give a service dependency service needs of one kind.</summary>
    public static class ServiceNeedsDescriptorExtension
    {
        public static ElementCheckResult TrySetNewBswMgrNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IBswMgrNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewComMgrUserNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IComMgrUserNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewCryptoCertificateKeySlotNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out ICryptoCertificateKeySlotNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewCryptoKeyManagementNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out ICryptoKeyManagementNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewCryptoServiceJobNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out ICryptoServiceJobNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewCryptoServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out ICryptoServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticClearConditionNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticClearConditionNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticCommunicationManagerNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticCommunicationManagerNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticComponentNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticComponentNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticControlNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticControlNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticEnableConditionNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticEnableConditionNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticEventInfoNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticEventInfoNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticEventManagerNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticEventManagerNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticEventNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticEventNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticGenericUdsNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticGenericUdsNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticIndicatorNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticIndicatorNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticIoControlNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticIoControlNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticOperationCycleNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticOperationCycleNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticRequestFileTransferNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticRequestFileTransferNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticRoutineNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticRoutineNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticStorageConditionNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticStorageConditionNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticUploadDownloadNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticUploadDownloadNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticValueNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticValueNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDiagnosticsCommunicationSecurityNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDiagnosticsCommunicationSecurityNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDltUserNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDltUserNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDoIpActivationLineNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDoIpActivationLineNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDoIpGidNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDoIpGidNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDoIpGidSynchronizationNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDoIpGidSynchronizationNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDoIpPowerModeStatusNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDoIpPowerModeStatusNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDoIpRoutingActivationAuthenticationNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDoIpRoutingActivationAuthenticationNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDoIpRoutingActivationConfirmationNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDoIpRoutingActivationConfirmationNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewDtcStatusChangeNotificationNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IDtcStatusChangeNotificationNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewEcuStateMgrUserNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IEcuStateMgrUserNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewErrorTracerNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IErrorTracerNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewFunctionInhibitionAvailabilityNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IFunctionInhibitionAvailabilityNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewFunctionInhibitionNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IFunctionInhibitionNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewFurtherActionByteNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IFurtherActionByteNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewGlobalSupervisionNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IGlobalSupervisionNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewHardwareTestNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IHardwareTestNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewIdsMgrCustomTimestampNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IIdsMgrCustomTimestampNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewIdsMgrNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IIdsMgrNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewIndicatorStatusNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IIndicatorStatusNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewJ1939DcmDm19Support(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IJ1939DcmDm19Support value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewJ1939RmIncomingRequestServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IJ1939RmIncomingRequestServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewJ1939RmOutgoingRequestServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IJ1939RmOutgoingRequestServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewNvBlockNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out INvBlockNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewObdControlServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IObdControlServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewObdInfoServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IObdInfoServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewObdMonitorServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IObdMonitorServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewObdPidServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IObdPidServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewObdRatioDenominatorNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IObdRatioDenominatorNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewObdRatioServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IObdRatioServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewSecureOnBoardCommunicationNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out ISecureOnBoardCommunicationNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewSupervisedEntityCheckpointNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out ISupervisedEntityCheckpointNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewSupervisedEntityNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out ISupervisedEntityNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewSyncTimeBaseMgrUserNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out ISyncTimeBaseMgrUserNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewV2xDataManagerNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IV2xDataManagerNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewV2xFacUserNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IV2xFacUserNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewV2xMUserNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IV2xMUserNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewVendorSpecificServiceNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IVendorSpecificServiceNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        public static ElementCheckResult TrySetNewWarningIndicatorRequestedBitNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, out IWarningIndicatorRequestedBitNeeds value, bool commitTransaction) => TrySetNew(serviceNeeds, out value);

        private static ElementCheckResult TrySetNew<T>(IPropertyDescriptor<IServiceNeeds> serviceNeeds, out T value)
            where T : IServiceNeeds
        {
            value = ElementFactory.CreateOwned<T>((serviceNeeds as PropertyDescriptor<IServiceNeeds>)?.Owner);
            serviceNeeds.Set(value);
            return ElementCheckResult.Empty;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface ITransformerHardErrorEvent : IRTEEvent
    {
    }

    /// <summary>The host's ways to add an RTE event of one kind to a behavior's events.</summary>
    public static class RteEventListDescriptorExtension
    {
        public static ElementCheckResult TryAddNewAsynchronousServerCallReturnsEvent(this ICreateableListDescriptor<IRTEEvent> events, out IAsynchronousServerCallReturnsEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewBackgroundEvent(this ICreateableListDescriptor<IRTEEvent> events, out IBackgroundEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewDataReceiveErrorEvent(this ICreateableListDescriptor<IRTEEvent> events, out IDataReceiveErrorEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewDataReceivedEvent(this ICreateableListDescriptor<IRTEEvent> events, out IDataReceivedEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewDataSendCompletedEvent(this ICreateableListDescriptor<IRTEEvent> events, out IDataSendCompletedEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewDataWriteCompletedEvent(this ICreateableListDescriptor<IRTEEvent> events, out IDataWriteCompletedEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewExternalTriggerOccurredEvent(this ICreateableListDescriptor<IRTEEvent> events, out IExternalTriggerOccurredEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewInitEvent(this ICreateableListDescriptor<IRTEEvent> events, out IInitEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewInternalTriggerOccurredEvent(this ICreateableListDescriptor<IRTEEvent> events, out IInternalTriggerOccurredEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewModeSwitchedAckEvent(this ICreateableListDescriptor<IRTEEvent> events, out IModeSwitchedAckEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewOperationInvokedEvent(this ICreateableListDescriptor<IRTEEvent> events, out IOperationInvokedEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewSwcModeManagerErrorEvent(this ICreateableListDescriptor<IRTEEvent> events, out ISwcModeManagerErrorEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewSwcModeSwitchEvent(this ICreateableListDescriptor<IRTEEvent> events, out ISwcModeSwitchEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewTimingEvent(this ICreateableListDescriptor<IRTEEvent> events, out ITimingEvent element, bool commitTransaction) => TryAddNew(events, out element);

        public static ElementCheckResult TryAddNewTransformerHardErrorEvent(this ICreateableListDescriptor<IRTEEvent> events, out ITransformerHardErrorEvent element, bool commitTransaction) => TryAddNew(events, out element);

        private static ElementCheckResult TryAddNew<T>(ICreateableListDescriptor<IRTEEvent> events, out T element)
            where T : IRTEEvent
        {
            element = ElementFactory.CreateOwned<T>((events as ListDescriptor<IRTEEvent>)?.Owner);
            events.Add(element);
            return ElementCheckResult.Empty;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling
{
    /// <summary>When a variation is bound.</summary>
    public enum BindingTimeEnum
    {
        /// <summary>
        /// Only one binding time is declared in this stub, while the AUTOSAR binding time
        /// enumeration also has code generation, pre-compile, link and post-build times.
        /// </summary>
        SYSTEM_DESIGN_TIME,
    }

    public partial interface IConditionByFormula
    {
        IARPropertyDescriptor<BindingTimeEnum> BindingTime { get; }
    }

    public partial interface IAttributeValueVariationPoint
    {
        IARPropertyDescriptor<BindingTimeEnum> BindingTime { get; }
    }

    /// <summary>The host's ways to give a system condition a value access of one kind.</summary>
    public static class ValueAccessDescriptorExtension
    {
        public static IBooleanValueVariationPoint SetNewBooleanValueVariationPoint(this IPropertyDescriptor<IAttributeValueVariationPoint> valueAccess) => SetNew<IBooleanValueVariationPoint>(valueAccess);

        public static IFloatValueVariationPoint SetNewFloatValueVariationPoint(this IPropertyDescriptor<IAttributeValueVariationPoint> valueAccess) => SetNew<IFloatValueVariationPoint>(valueAccess);

        public static IIntegerValueVariationPoint SetNewIntegerValueVariationPoint(this IPropertyDescriptor<IAttributeValueVariationPoint> valueAccess) => SetNew<IIntegerValueVariationPoint>(valueAccess);

        public static ILimitValueVariationPoint SetNewLimitValueVariationPoint(this IPropertyDescriptor<IAttributeValueVariationPoint> valueAccess) => SetNew<ILimitValueVariationPoint>(valueAccess);

        public static INumericalValueVariationPoint SetNewNumericalValueVariationPoint(this IPropertyDescriptor<IAttributeValueVariationPoint> valueAccess) => SetNew<INumericalValueVariationPoint>(valueAccess);

        public static IPositiveIntegerValueVariationPoint SetNewPositiveIntegerValueVariationPoint(this IPropertyDescriptor<IAttributeValueVariationPoint> valueAccess) => SetNew<IPositiveIntegerValueVariationPoint>(valueAccess);

        public static IUnlimitedIntegerValueVariationPoint SetNewUnlimitedIntegerValueVariationPoint(this IPropertyDescriptor<IAttributeValueVariationPoint> valueAccess) => SetNew<IUnlimitedIntegerValueVariationPoint>(valueAccess);

        private static T SetNew<T>(IPropertyDescriptor<IAttributeValueVariationPoint> valueAccess)
            where T : IAttributeValueVariationPoint
        {
            T value = ElementFactory.CreateOwned<T>((valueAccess as PropertyDescriptor<IAttributeValueVariationPoint>)?.Owner);
            valueAccess.Set(value);
            return value;
        }
    }
}
