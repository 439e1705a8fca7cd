/*
 * Dialog view model for an internal-trigger-occurred event that exposes the event's EventSourceRef
 * reference as a lazily built descriptor view model. The descriptor's display text and select
 * action are delegated to two private methods. Selecting opens a selection dialog built from the
 * owning internal behavior and writes the first chosen triggering point back, recording any
 * failure as an error. The descriptor is disposed when the dialog closes.
 */
using System.Linq;
using System.Windows.Controls.Primitives;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    [EntityType(typeof(IInternalTriggerOccurredEvent))]
    [License(LicenseType.ASC_DD_AUTOSAR)]
    public class InternalTriggerOccurredEventViewModel : BaseRteEventViewModel<IInternalTriggerOccurredEvent, InternalTriggerOccurredEventView>
    {
        /// <summary>
        /// Created on the first read of EventSourceRef and disposed in BeforeClosingDialog; stays
        /// null if the property was never read.
        /// </summary>
        private ORPropertyDescriptorViewModel<IInternalTriggeringPoint> eventSourceRef;

        public InternalTriggerOccurredEventViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 2010;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        public ORPropertyDescriptorViewModel<IInternalTriggeringPoint> EventSourceRef
        {
            get
            {
                // Built once and cached, with the display text and select action wired to
                // EventSourceRefDisplayName and SelectEventSourceRef.
                return eventSourceRef ?? (eventSourceRef = new ORPropertyDescriptorViewModel<IInternalTriggeringPoint>(Element.EventSourceRef, this, "EventSourceRef")
                {
                    CustomResolvableDisplayName = EventSourceRefDisplayName,
                    CustomSelectType = SelectEventSourceRef
                });
            }
        }

        /// <summary>
        /// Formats the target as owning runnable name, a dot, then point name; for example, point
        /// Tp1 in runnable Run1 gives "Run1.Tp1", and no target gives empty text.
        /// </summary>
        private string EventSourceRefDisplayName()
        {
            var val = Element.EventSourceRef.Value;
            if (val != null)
            {
                // The cast assumes the triggering point's owner is an IRunnableEntity.
                return ((IRunnableEntity)val.Owner).ShortName.Value + "." + val.ShortName.Value;
            }

            return string.Empty;
        }

        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            // Checks the field rather than the property, so closing never creates a descriptor
            // just to dispose it.
            if (eventSourceRef != null)
            {
                eventSourceRef.Dispose();
            }

            base.BeforeClosingDialog();
        }

        private void SelectEventSourceRef(object obj)
        {
            // Does nothing unless the event has an owner and that owner also has an owner.
            if (Element.Owner != null)
            {
                var swComponent = Element.Owner.Owner;
                if (swComponent != null)
                {
                    // The event's owner is cast to ISwcInternalBehavior and passed along with the
                    // current target.
                    var selectionDialog = new InternalTriggeringPointSelectionDialog((ISwcInternalBehavior)Element.Owner, Element.EventSourceRef.Value);
                    var selectionResult = DialogManager.ShowSelectionDialog(selectionDialog);
                    if (selectionResult)
                    {
                        var selectedElements = selectionResult.GetSelectedElements();
                        if (selectedElements != null)
                        {
                            // Only the first selected element is used; if it is not an
                            // IInternalTriggeringPoint, nothing is set.
                            var selectedConnectedIoHwAb = selectedElements.FirstOrDefault() as IInternalTriggeringPoint;
                            if (selectedConnectedIoHwAb != null)
                            {
                                var result = Element.EventSourceRef.TrySet(selectedConnectedIoHwAb);
                                // A failed TrySet is recorded as an error on EventSourceRef
                                // instead of being thrown.
                                if (!result)
                                {
                                    AddError("EventSourceRef", result);
                                }
                            }

                            // Raised whenever the dialog returned a selection list, even if no
                            // value was set.
                            OnPropertyChanged("EventSourceRef");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty: changes to runnable properties need no refresh for this event.
        /// </summary>
        protected override void RefreshAfterRunnablePropertiesChanged()
        {

        }
    }
}
