/*
 * Backs the wait point dialog by exposing the element's trigger reference and timeout. The trigger
 * reference goes through a lazily created descriptor view model whose custom selection opens an
 * RTE event picker and writes the chosen event back. Timeout edits are validated by TrySet, and
 * the resulting message feeds the error state. Opening the dialog calls
 * AddEntityPropertyChangedEvent with false; closing disposes the descriptor, if one exists, and
 * then calls it with true.
 */
using System;
using System.Linq.Expressions;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using ITriggerRef = torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.WaitPointSubtypes.ITriggerRef;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.WaitPoint
{
    /// <summary>
    /// The dialog view model for the <see cref="IWaitPoint"/> element.
    /// </summary>
    [EntityType(typeof(IWaitPoint))]
    [License(LicenseType.None)]
    public class WaitPointViewModel : NamedEntityPropertyViewModel<IWaitPoint, WaitPointView>
    {
        #region Attributes

        /// <summary>
        /// Stays null until TriggerRef is first read, so closing must check it before disposing.
        /// </summary>
        private ORPropertyDescriptorViewModel<ITriggerRef> triggerRef;

        #endregion

        #region Properties

        /// <summary>
        /// This attribute represents a <see cref="ORPropertyDescriptorViewModel{TElement}"/> for the <see cref="ITriggerRef"/> property.
        /// </summary>
        public ORPropertyDescriptorViewModel<ITriggerRef> TriggerRef
        {
            get
            {
                // Created once on first access and cached; CustomSelectType sends the selection
                // action to SelectRteEvent instead of the descriptor's own behaviour.
                return this.triggerRef ?? (this.triggerRef = new ORPropertyDescriptorViewModel<ITriggerRef>(this.Element.TriggerRef, this, "TriggerRef") { CustomSelectType = this.SelectRteEvent });
            }
        }

        /// <summary>
        /// This attribute represents a double wrapper property for the timeout of the <see cref="IWaitPoint"/>.
        /// </summary>
        public double? Timeout
        {
            get { return this.Element.Timeout.Value; }
            set
            {
                // The message text from TrySet decides the error state for the Timeout property at
                // Critical severity, so an invalid value surfaces as a critical error.
                this.UpdateErrorState(this.Element.Timeout.TrySet(value).MessageText, () => this.Element.Timeout, Severity.Critical);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of <see cref="WaitPointViewModel"/>
        /// </summary>
        public WaitPointViewModel()
        {
            // Assign detail context constants
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 820;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }
        #endregion

        #region CustomHandling

        private void SelectRteEvent(object obj)
        {
            // The cast requires the wait point's owner to be an IRunnableEntity and throws
            // otherwise; only the four listed event types are offered.
            var selection = new RteEventSelectionDialog(Resources.RteEventsCaption, (IRunnableEntity)this.Element.Owner,
                    typeof(IAsynchronousServerCallReturnsEvent),
                    typeof(IDataReceivedEvent),
                    typeof(IDataSendCompletedEvent),
                    typeof(IModeSwitchedAckEvent));
            // Single selection ensures at most one event comes back as the trigger.
            selection.FilteredTreeViewModel.SelectionMode = SelectionMode.Single;
            selection.FilteredTreeViewModel.IsExpanded    = true;
            // Cancelling the dialog leaves the trigger reference untouched.
            if (this.DialogManager.ShowSelectionDialog(selection))
            {
                var rteEvent = selection.GetSelectedRteEvent();
                // A confirmed dialog with nothing selected also leaves the reference unchanged.
                if (rteEvent != null)
                {
                    // The selected event is cast to ITriggerRef before TrySet, and the result
                    // updates the error state; the change notification then refreshes the bound
                    // descriptor.
                    this.UpdateErrorState(this.Element.TriggerRef.TrySet((ITriggerRef)rteEvent), "TriggerRef");
                    this.OnPropertyChanged("TriggerRef");
                }
            }
        }

        #endregion
       
        #region ViewModelBase Implementation

        /// <inheritdoc/>
        public override void BeforeOpeningDialog()
        {
            this.AddEntityPropertyChangedEvent(false);
            base.BeforeOpeningDialog();
        }

        /// <inheritdoc/>
        public override void BeforeClosingDialog()
        {
            // Null here means TriggerRef was never read, so there is nothing to dispose.
            if (this.triggerRef != null)
            {
                this.triggerRef.Dispose();
            }
            this.AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }

        /// <inheritdoc/>
        protected override void OnSelectedTabChange()
        {
            // An empty property name tells WPF bindings that every property changed, so the new
            // tab rereads all values.
            this.OnPropertyChanged("");
            base.OnSelectedTabChange();
        }

        #endregion
    }
}
