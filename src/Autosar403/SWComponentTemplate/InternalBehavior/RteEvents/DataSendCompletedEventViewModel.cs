/*
 * Dialog view model for an AUTOSAR data send completed event, whose event source reference points
 * to a data send point of a runnable. When the dialog opens, it builds a single-selection tree of
 * the owning internal behavior's runnables and their data send points, preselecting and focusing
 * the point the event already references. The base class works on the reference through the
 * descriptor and setter overrides here. A lazily created delete command clears the reference and
 * the tree focus together. A refresh after runnable changes rebuilds the tree but keeps the
 * current reference while its target still exists.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Registers the view model for IDataSendCompletedEvent elements with the Explicit license
    /// type.
    /// </summary>
    [EntityType(typeof(IDataSendCompletedEvent))]
    [License(torneTec.SystemDesk.Components.LicenseType.Explicit)]
    public class DataSendCompletedEventViewModel : BaseRteEventSourceRefViewModel<IDataSendCompletedEvent, DataSendCompletedEventView>
    {
        #region Member

        /// <summary>
        /// The delete event source ref command
        /// </summary>
        private RelayCommand deleteEventSourceRefCommand;

        #endregion Member

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DataSendCompletedEventViewModel()
        {
            // Same module numbers as the receive error dialog; only GeneralContextId, 1080,
            // differs.
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 1080;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the shortname of the event source ref 
        /// </summary>
        public string EventSourceRef
        {
            get
            {
                // An unset reference shows as an empty string instead of failing on the null
                // value.
                if (this.Element.EventSourceRef.Value == null)
                {
                    return string.Empty;
                }

                return this.Element.EventSourceRef.Value.ShortName.Value;
            }
        }

        /// <summary>
        /// Gets the delete event source ref command
        /// </summary>
        public ICommand DeleteEventSourceRefCommand
        {
            get
            {
                // Created on first access and reused afterwards; the command can run only while
                // CanDeleteEventRource finds a reference set.
                return this.deleteEventSourceRefCommand ?? (this.deleteEventSourceRefCommand = new RelayCommand(this.DeleteEventSourceRef, this.CanDeleteEventRource));
            }
        }

        /// <summary>
        /// Called if the Deleteevent source ref Method is invoked
        /// </summary>
        /// <param name="obj">the command</param>
        private void DeleteEventSourceRef(object obj)
        {
            // The reference is cleared first, then the tree focus is cleared as well, so the tree
            // no longer shows a point that the event does not reference.
            this.Element.EventSourceRef.Clear();
            if (this.SelectedDataAccessViewModel.FocusedElement != null)
            {
                // The flag is raised before the focus is cleared, so it is already set while the
                // focus changes.
                this.isFocuesChangedInternal = true;
                this.SelectedDataAccessViewModel.FocusedElement = null;
            }

#pragma warning disable WPF0041
            this.OnPropertyChanged(() => this.ActivationInfo);
#pragma warning restore WPF0041
        }

        /// <summary>
        /// Determines if the event source ref can be deleted
        /// </summary>
        /// <param name="obj">the command</param>
        /// <returns>true when the event source ref can be deleted</returns>
        private bool CanDeleteEventRource(object obj)
        {
            return this.Element.EventSourceRef.Value != null;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the selected variable access
        /// </summary>
        private void InitSelectedDataAccesss()
        {
            // Rebuilding starts from an empty root, so repeated calls, such as from
            // RefreshAfterRunnablePropertiesChanged, do not duplicate nodes.
            this.selectedDataAccessViewModel.Elements.Clear();

            bool foundDataElement = false;
            // Without an internal behavior as owner, or with no runnables, the tree stays empty.
            if (this.Element.Owner is ISwcInternalBehavior swcInternalBehaviorContainer && swcInternalBehaviorContainer.Runnables.Count > 0)
            {
                var swcInternalBehavior = new ReferrableTreeElementViewModel(swcInternalBehaviorContainer);
                // The behavior and runnable nodes are disabled, so only data send points can be
                // chosen.
                swcInternalBehavior.IsEnabled = false;

                foreach (var runnable in swcInternalBehaviorContainer.Runnables)
                {
                    if (runnable != null)
                    {
                        var runnableEntity = new ReferrableTreeElementViewModel(runnable)
                        {
                            Owner = swcInternalBehavior,
                            IsEnabled = false
                        };

                        // Every data send point becomes an enabled child node.
                        foreach (var dataSendPoint in runnable.DataSendPoints)
                        {
                            var dataAccess = new ReferrableTreeElementViewModel(dataSendPoint)
                            {
                                Owner = runnableEntity
                            };
                            runnableEntity.Children.Add(dataAccess);
                            foundDataElement = true;

                            // A point is selected when its SdId equals that of the currently
                            // referenced access; only a true selection is added to the selected
                            // elements and focused.
                            if (this.TryGetVariableAccess(out var element) && element != null)
                            {
                                dataAccess.IsSelected = dataSendPoint.SdId.Equals(element.SdId);
                            }

                            if (dataAccess.IsSelected != null)
                            {
                                if (dataAccess.IsSelected.Value)
                                {
                                    this.selectedDataAccessViewModel.SelectedTreeElements.Add(dataAccess);
                                    this.selectedDataAccessViewModel.FocusedElement = dataAccess;
                                }
                            }
                        }

                        // Runnables without data send points are left out. The behavior node joins
                        // the root on the first runnable that has points, because its child count
                        // is still zero then, and the flag is reset for the next runnable.
                        // Example: runnables A with no points, B with two and C with one give a
                        // single root node with children B and C.
                        if (foundDataElement)
                        {
                            if (swcInternalBehavior.Children.Count == 0)
                            {
                                this.selectedDataAccessViewModel.Elements.Add(swcInternalBehavior);
                            }

                            swcInternalBehavior.Children.Add(runnableEntity);

                            foundDataElement = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the event source ref descriptor
        /// </summary>
        /// <param name="variableAccess">the event source ref descriptor</param>
        /// <returns>true if success</returns>
        protected override bool TryGetVariableAccessPropertyDescriptor(out IARPropertyDescriptor<IVariableAccess> variableAccess)
        {
            // Always succeeds, handing the event's EventSourceRef descriptor to the base class.
            variableAccess = this.Element.EventSourceRef;
            return true;
        }

        /// <summary>
        /// Sets the event source ref
        /// </summary>
        /// <param name="variableAccess">the data send point</param>
        /// <returns>true if success</returns>
        protected override bool TrySetVariableAccess(IVariableAccess variableAccess)
        {
            // Returns the outcome of TrySet, cast to bool.
            return (bool)this.Element.EventSourceRef.TrySet(variableAccess);
        }

        /// <summary>
        /// Initializes the selected data element
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();

            // The tree model is created after base setup, then subscribed and set to single
            // selection before InitSelectedDataAccesss fills it.
            this.selectedDataAccessViewModel = new FilteredTreeViewModel();
            this.selectedDataAccessViewModel.OnFocusedElementChanged += this.OnFocusedDataElementChanged;
            this.selectedDataAccessViewModel.ShowFilter = false;
            this.selectedDataAccessViewModel.IsExpanded = true;
            this.selectedDataAccessViewModel.SelectionMode = SelectionMode.Single;

            this.InitSelectedDataAccesss();
        }

        /// <summary>
        /// Releases all event handlers of this dialog
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // Unsubscribes before dropping the tree model so it no longer calls back into this
            // dialog, and disposes the delete command only if it was ever created.
            this.selectedDataAccessViewModel.OnFocusedElementChanged -= this.OnFocusedDataElementChanged;

            this.selectedDataAccessViewModel = null;

            if (this.deleteEventSourceRefCommand != null)
            {
                this.deleteEventSourceRefCommand.Dispose();
            }

            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Refreshes all GUI-Elements corresponding to the focused runnable
        /// </summary>
        protected override void RefreshAfterRunnablePropertiesChanged()
        {
            // The current reference is captured before the tree is rebuilt. If its send point
            // still exists and is not deleted, it is set again afterwards in case the rebuild
            // changed it; a deleted target is not restored.
            IVariableAccess dataSendPoint = this.Element.EventSourceRef.Value;
            this.InitSelectedDataAccesss();

            if (dataSendPoint != null && !dataSendPoint.IsDeleted)
            {
                this.Element.EventSourceRef.Set(dataSendPoint);
            }

            // Parts that depend on the selection are then refreshed, and the rebuilt tree is
            // expanded again.
            this.OnChangedSelectedTreeElement();
            this.selectedDataAccessViewModel.IsExpanded = true;
        }

        #endregion Methods
    }
}
