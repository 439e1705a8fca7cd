/*
 * Edits which data write access a data-write-completed RTE event points at, through its
 * EventSourceRef. When the dialog opens, a tree of the owning internal behavior, its runnables and
 * their data write accesses is built, and the access matching the current reference is selected
 * and focused. The tree and its focus-change subscription exist only between BeforeOpeningDialog
 * and BeforeClosingDialog, so InitSelectedDataAccesss and the refresh must run within that window.
 * A delete command clears the reference along with the tree's focus.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    using System.Windows.Input;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
    using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
    using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
    using torneTec.SystemDesk.GuiFoundation.Helper;

    [EntityType(typeof(IDataWriteCompletedEvent))]
    [License(torneTec.SystemDesk.Components.LicenseType.AR4_3)]
    public class DataWriteCompleteEventViewModel : BaseRteEventSourceRefViewModel<IDataWriteCompletedEvent, DataWriteCompletedEventView>
    {
        /// <summary>
        /// Created on first read of DeleteEventSourceRefCommand and disposed when the dialog
        /// closes.
        /// </summary>
        private RelayCommand deleteEventSourceRefCommand;

        public DataWriteCompleteEventViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 1090;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        public string EventSourceRef
        {
            get
            {
                // Shows an empty string while no access is referenced, otherwise the referenced
                // access's short name.
                return this.Element.EventSourceRef.Value == null ? string.Empty : this.Element.EventSourceRef.Value.ShortName.Value;
            }
        }

        public ICommand DeleteEventSourceRefCommand
        {
            get
            {
                // The command can execute only while a reference is set.
                return this.deleteEventSourceRefCommand ??= new RelayCommand(this.DeleteEventSourceRef, this.CanDeleteEventRource);
            }
        }

        private void DeleteEventSourceRef(object obj)
        {
            this.Element.EventSourceRef.Clear();

            // The isFocuesChangedInternal flag is raised only when there is a focus to clear, just
            // before that focus change happens.
            if (this.SelectedDataAccessViewModel.FocusedElement != null)
            {
                this.isFocuesChangedInternal = true;
                this.SelectedDataAccessViewModel.FocusedElement = null;
            }

            // ActivationInfo is announced as changed so the view re-reads it after the reference
            // is cleared.
            this.OnPropertyChanged(() => this.ActivationInfo);
        }

        private bool CanDeleteEventRource(object obj)
        {
            return this.Element.EventSourceRef.Value != null;
        }
        /// <summary>
        /// Rebuilds the tree from scratch: behavior root, then each runnable, then that runnable's
        /// data write accesses; the root and runnables are disabled, so only accesses can be
        /// picked. If the owner is not an ISwcInternalBehavior or has no runnables, the tree stays
        /// empty.
        /// </summary>
        internal void InitSelectedDataAccesss()
        {
            this.selectedDataAccessViewModel.Elements.Clear();

            var hasVariables = false;

            var swcInternalBehavior = this.Element.Owner as ISwcInternalBehavior;

            if (swcInternalBehavior != null && swcInternalBehavior.Runnables.Count > 0)
            {
                var swcIbVm = new ReferrableTreeElementViewModel(swcInternalBehavior) { IsEnabled = false };

                foreach (var runnable in swcInternalBehavior.Runnables)
                {
                    if (runnable != null)
                    {
                        var runnableVm = new ReferrableTreeElementViewModel(runnable) { Owner = swcIbVm, IsEnabled = false };

                        foreach (var variable in runnable.DataWriteAccesss)
                        {
                            var variableVm = new ReferrableTreeElementViewModel(variable) { Owner = runnableVm };
                            runnableVm.Children.Add(variableVm);

                            hasVariables = true;

                            // An access is selected by SdId match with the current reference; with
                            // no current access, IsSelected keeps its default.
                            if (this.TryGetVariableAccess(out var context) && context != null)
                            {
                                variableVm.IsSelected = variable.SdId.Equals(context.SdId);
                            }

                            if (variableVm.IsSelected.HasValue)
                            {
                                if (variableVm.IsSelected.Value)
                                {
                                    this.selectedDataAccessViewModel.SelectedTreeElements.Add(variableVm);
                                    this.selectedDataAccessViewModel.FocusedElement = variableVm;
                                }
                            }
                        }

                        if (hasVariables)
                        {
                            // The root goes into Elements only when its first runnable is
                            // attached, so it appears once and never without children. With
                            // runnables A (no accesses) and B (two accesses), A is skipped and B
                            // attaches, adding the root.
                            if (swcIbVm.Children.Count == 0)
                            {
                                this.selectedDataAccessViewModel.Elements.Add(swcIbVm);
                            }

                            swcIbVm.Children.Add(runnableVm);
                            // Reset so the next runnable is judged only on its own accesses.
                            hasVariables = false;
                        }
                    }
                }
            }
        }

        protected override bool TryGetVariableAccessPropertyDescriptor(out IARPropertyDescriptor<IVariableAccess> variableAccess)
        {
            variableAccess = this.Element.EventSourceRef;
            // Always reports success, handing the base class the EventSourceRef descriptor.
            return true;
        }

        protected override bool TrySetVariableAccess(IVariableAccess variableAccess)
        {
            // Success is whatever TrySet reports for the given access.
            return this.Element.EventSourceRef.TrySet(variableAccess);
        }

        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();

            this.selectedDataAccessViewModel = new FilteredTreeViewModel();
            // The handler is attached before the tree is filled, so focusing the current access in
            // InitSelectedDataAccesss happens on a subscribed tree.
            this.selectedDataAccessViewModel.OnFocusedElementChanged += this.OnFocusedDataElementChanged;
            this.selectedDataAccessViewModel.ShowFilter = false;
            this.selectedDataAccessViewModel.IsExpanded = true;
            this.selectedDataAccessViewModel.SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Enable;

            this.InitSelectedDataAccesss();
        }

        public override void BeforeClosingDialog()
        {
            // Unsubscribed before the tree is dropped; the command is disposed with ?. because it
            // may never have been created.
            this.selectedDataAccessViewModel.OnFocusedElementChanged -= this.OnFocusedDataElementChanged;
            this.selectedDataAccessViewModel = null;

            this.deleteEventSourceRefCommand?.Dispose();

            base.BeforeClosingDialog();
        }

        protected override void RefreshAfterRunnablePropertiesChanged()
        {
            // The reference is read before the rebuild and set again only if that access still
            // exists and is not deleted, so a removed access is not restored.
            var selectedVarAccess = this.Element.EventSourceRef.Value;

            this.InitSelectedDataAccesss();
            if (selectedVarAccess != null && !selectedVarAccess.IsDeleted)
            {
                this.Element.EventSourceRef.Set(selectedVarAccess);
            }

            this.OnChangedSelectedTreeElement();

            // The rebuilt tree is expanded again.
            this.selectedDataAccessViewModel.IsExpanded = true;
        }
    }
}
