/*
 * Drives the dialog for a mode-switched-ack RTE event, where the user picks which mode switch
 * point of the owning internal behavior the event's EventSourceRef points to. On opening, a
 * single-selection tree is built: the internal behavior is a disabled root, its runnables are
 * disabled children, and their mode switch points are leaves. The currently referenced point is
 * preselected by SdId. User focus changes in the tree write the reference back or clear it, while
 * the delete command, tab changes and runnable refreshes move the tree to match the reference
 * instead. The isFocuesChangedInternal flag marks these programmatic focus changes so the focus
 * handler skips one call, and the tree exists only between BeforeOpeningDialog and
 * BeforeClosingDialog.
 */
#region Using Directives

using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System;
using System.Linq;

#endregion

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// <see cref="IModeSwitchedAckEvent"/> ViewModel 
    /// </summary>
    [EntityType(typeof(IModeSwitchedAckEvent))]
    [License(torneTec.SystemDesk.Components.LicenseType.ClosedPlus)]

    public class ModeSwitchedAckEventViewModel:
        BaseRteEventViewModel<IModeSwitchedAckEvent,
            ModeSwitchedAckEventView>

    {

        /// <summary>
        /// Created in BeforeOpeningDialog and set to null in BeforeClosingDialog, so every member
        /// that reads it is only usable while the dialog is open.
        /// </summary>
        protected FilteredTreeViewModel selectedModeSwitchPointViewModel;
        /// <summary>
        /// Raised just before this class itself changes the tree's focused element; the focus
        /// handler then clears it and returns without touching EventSourceRef, so a resync from the
        /// model is not written back into the model.
        /// </summary>
        protected bool isFocuesChangedInternal;
        #region public Properties

        public FilteredTreeViewModel SelectedModeSwitchPointViewModel => selectedModeSwitchPointViewModel;

        public string EventSourceRef
        {
            get
            {
                // An unset reference is shown as an empty string instead of dereferencing a
                // missing ShortName.
                if (Element.EventSourceRef.Value == null)
                {
                    return string.Empty;
                }
                return Element.EventSourceRef.Value.ShortName.Value;
            }
        }

        #endregion

        #region Delete Action Rights

        /// <summary>
        /// Command for removing modeswitchpoint from EventSoureRef.
        /// </summary>
        private RelayCommand deleteEventSourceRefCommand;
        /// <summary>
        /// Gets the delete event source ref command.
        /// </summary>
        public System.Windows.Input.ICommand DeleteEventSourceRefCommand
        {
            get
            {
                // Created on first access and reused afterwards; the command is enabled only while
                // CanDeleteEventRource sees a referenced mode switch point.
                return deleteEventSourceRefCommand ?? (deleteEventSourceRefCommand = new RelayCommand(DeleteEventSourceRef, CanDeleteEventRource));
            }
        }
        /// <summary>
        /// Deletes the selected event source reference
        /// </summary>
        /// <param name="obj">Parameter for Relay command.</param>
        private void DeleteEventSourceRef(object obj)
        {
            this.Element.EventSourceRef.Clear();
            // The flag is raised only when focus will actually change, so the focus handler skips
            // the call caused by clearing it and does not act again on the reference just cleared.
            if(this.SelectedModeSwitchPointViewModel.FocusedElement != null)
            {
                isFocuesChangedInternal = true;
                this.SelectedModeSwitchPointViewModel.FocusedElement = null;
            }
            // Both the displayed short name and the activation info depend on the reference, so
            // both bindings are refreshed.
            OnPropertyChanged("EventSourceRef");
            OnPropertyChanged(() => this.ActivationInfo);
        }
        /// <summary>
        /// Determines whether this instance ca is delete the selected element.
        /// </summary>
        /// <param name="obj">Parameter to be checked.</param>
        /// <returns>
        /// <see langword="true"/> if element can be deleted, otherwise <see langword="false"/>
        /// </returns>
        private bool CanDeleteEventRource(object obj)
        {
            return this.Element.EventSourceRef.Value != null;
        }

        #endregion
        public ModeSwitchedAckEventViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2020;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
            this.DialogMinHeight = 560;
        }

        public override void BeforeOpeningDialog()
        {
            // Base setup runs first; the tree is then built anew on every opening, since
            // BeforeClosingDialog discards it.
            base.BeforeOpeningDialog();
            this.selectedModeSwitchPointViewModel = new FilteredTreeViewModel();
            this.selectedModeSwitchPointViewModel.OnFocusedElementChanged += OnFocusedModeSwitchPointChanged;
            this.selectedModeSwitchPointViewModel.ShowFilter = false;
            this.selectedModeSwitchPointViewModel.IsExpanded = true;
            this.selectedModeSwitchPointViewModel.SelectionMode = SelectionMode.Single;
            // InitSelectedModeSwitchPoint reads SelectedModeSwitchPointViewModel, so the tree
            // model must be created and configured before this call.
            InitSelectedModeSwitchPoint();
        }

        private void InitSelectedModeSwitchPoint()
        {
            // Clearing first lets this method also serve as a full rebuild when called from
            // RefreshAfterRunnablePropertiesChanged.
            this.SelectedModeSwitchPointViewModel.Elements.Clear();
            bool hasElementAdded = false;
            // If the event's owner is not an ISwcInternalBehavior, or it has no runnables, the
            // tree stays empty.
            ISwcInternalBehavior swcInternalBehavior = Element.Owner as ISwcInternalBehavior;
            if (swcInternalBehavior != null && swcInternalBehavior.Runnables.Count > 0)
            {
                ReferrableTreeElementViewModel runnableItemRoot =
                    new ReferrableTreeElementViewModel(swcInternalBehavior);
                // Root and runnable nodes are disabled; they only group the mode switch point
                // leaves beneath them.
                runnableItemRoot.IsEnabled = false;
                foreach (IRunnableEntity runnable in swcInternalBehavior.Runnables)
                {
                    if (runnable != null)
                    {
                        ReferrableTreeElementViewModel runnableItem = new ReferrableTreeElementViewModel(runnable);
                        runnableItem.Owner = runnableItemRoot;
                        runnableItem.IsEnabled = false;
                        ReferrableTreeElementViewModel runnableItemModel = runnableItem;
                        foreach (var modeSwitchPoint in runnable.ModeSwitchPoints)
                        {
                            ReferrableTreeElementViewModel modeSwitchPointModelItem = new ReferrableTreeElementViewModel(modeSwitchPoint);
                            modeSwitchPointModelItem.Owner = runnableItemModel;
                            ReferrableTreeElementViewModel modeSwitchPointExchangeModelItemModel = modeSwitchPointModelItem;
                            runnableItemModel.Children.Add(modeSwitchPointExchangeModelItemModel);
                            hasElementAdded = true;
                            IModeSwitchPoint selectedModeSwitchPoint;
                            if (this.TryGetVariableAccess(out selectedModeSwitchPoint) && selectedModeSwitchPoint != null)
                            {
                                // A leaf is marked selected when its SdId equals the SdId of the
                                // currently referenced point; with no reference, IsSelected keeps
                                // the value the tree element starts with.
                                modeSwitchPointExchangeModelItemModel.IsSelected = modeSwitchPoint.SdId.Equals(selectedModeSwitchPoint.SdId);
                            }
                            // IsSelected is nullable, so a leaf counts as chosen only when it is
                            // non-null and true; that leaf is added to the selection and focused.
                            if (modeSwitchPointExchangeModelItemModel.IsSelected != null)
                            {
                                if (modeSwitchPointExchangeModelItemModel.IsSelected.Value)
                                {
                                    this.SelectedModeSwitchPointViewModel.SelectedTreeElements.Add(modeSwitchPointExchangeModelItemModel);
                                    this.SelectedModeSwitchPointViewModel.FocusedElement = modeSwitchPointExchangeModelItemModel;

                                }
                            }
                        }
                        // A runnable is attached only if it produced at least one leaf, and the
                        // root goes into Elements once, when its first runnable arrives. Example:
                        // runnables A with two points, B with none and C with one give a root
                        // holding A and C, while B is dropped. The flag is reset so each runnable
                        // is judged on its own leaves.
                        if (hasElementAdded)
                        {
                            if (runnableItemRoot.Children.Count == 0)
                            {
                                this.SelectedModeSwitchPointViewModel.Elements.Add(runnableItemRoot);
                            }
                            runnableItemRoot.Children.Add(runnableItemModel);

                            hasElementAdded = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Gets the event source reference descriptor.
        /// </summary>
        /// <param name="variableAccess">Corresponding event source reference descriptor.</param>
        /// <returns>
        /// <see langword="true"/> if the element is available, otherwise <see langword="false"/>
        /// </returns>
        private bool TryGetModeSwitchPointPropertyDescriptor(out IARPropertyDescriptor<IModeSwitchPoint> variableAccess)
        {
            // Returns false only when no element is loaded; otherwise the descriptor is handed out
            // even if it holds no value.
            variableAccess = null;

            if (Element != null)
            {
                variableAccess = Element.EventSourceRef;
                return true;
            }
            return false;
        }

        /// <summary>
        /// These two wrappers report whether the descriptor accepted the set or clear.
        /// </summary>
        private bool TrySetModeSwitchPoint(IModeSwitchPoint variableAccess)
        {
            return this.Element.EventSourceRef.TrySet(variableAccess);
        }

        private bool TryDeleteModeSwitchPoint()
        {
            return this.Element.EventSourceRef.TryClear();
        }

        private void OnFocusedModeSwitchPointChanged(object sender, EventArgs e)
        {
            // A focus change made by this class itself is ignored once and the flag is reset, so
            // the next user change is handled normally.
            if (isFocuesChangedInternal)
            {
                isFocuesChangedInternal = false;
                return;
            }
            // Only a single selected element that wraps a mode switch point is written to the
            // reference; the display name is refreshed only when TrySet succeeds.
            if (this.SelectedModeSwitchPointViewModel.SelectedTreeElements.Count == 1 &&
                ((ReferrableTreeElementViewModel)this.SelectedModeSwitchPointViewModel.SelectedTreeElements[0]).Element is IModeSwitchPoint)
            {
                IModeSwitchPoint newVariableAccess = (this.SelectedModeSwitchPointViewModel.SelectedTreeElements[0] as ReferrableTreeElementViewModel).Element as IModeSwitchPoint;

                if (newVariableAccess != null && TrySetModeSwitchPoint(newVariableAccess))
                {
                    OnPropertyChanged("EventSourceRef");
                }
            }
            else
            {
                // No selection, several selected elements, or a selected runnable or root node all
                // clear the reference.
                TryDeleteModeSwitchPoint();
            }
            // Activation info is refreshed on every handled change, whether the reference was set
            // or cleared.
            OnPropertyChanged(() => this.ActivationInfo);
        }

        /// <summary>
        /// Try to gets the variable access.
        /// </summary>
        /// <param name="variableAccess">Value of referenced variableAccess.</param>
        /// <returns>
        /// 	<see langword="true"/> if the mode switch point can be returned, otherwise <see langword="false" />
        /// </returns>
        private bool TryGetVariableAccess(out IModeSwitchPoint variableAccess)
        {
            variableAccess = null;

            // Yields true only when the event is loaded and actually references a point; the out
            // value is null otherwise.
            if (this.TryGetModeSwitchPointPropertyDescriptor(out IARPropertyDescriptor<IModeSwitchPoint> vaPropertyDescriptor) &&
                vaPropertyDescriptor != null)
            {
                variableAccess = vaPropertyDescriptor.Value;
                return variableAccess != null;
            }
            return false;
        }

        public override void BeforeClosingDialog()
        {
            // The handler is detached before the tree is dropped, so the tree no longer calls into
            // this view model; base cleanup runs last.
            this.selectedModeSwitchPointViewModel.OnFocusedElementChanged -= OnFocusedModeSwitchPointChanged;
            this.selectedModeSwitchPointViewModel = null;
            if (this.deleteEventSourceRefCommand != null)
            {
                this.deleteEventSourceRefCommand.Dispose();
            }
            base.BeforeClosingDialog();
        }

        #region Tab Actions

        protected override void OnSelectedTabChange()
        {
            // At this point selectedTabItem still holds the tab being left, so the tree is
            // resynced from the model when the user leaves the advanced tab.
            if (this.selectedTabItem != null && this.selectedTabItem.Name.Equals(ADVANCED_TAB_NAME))
            {
                OnChangedSelectedTreeElement();
            }
            selectedTabItem = this.SelectedTabItem;
            // An empty property name tells bindings that all properties may have changed.
            OnPropertyChanged(String.Empty);
            base.OnSelectedTabChange();
        }

        /// <summary>
        /// Selects the new variable access.
        /// </summary>
        private void OnChangedSelectedTreeElement()
        {
            IModeSwitchPoint variableAccess;
            ReferrableTreeElementViewModel runnableElement,
                variableAccessElement;

            // The three lookups short-circuit in order: the reference must exist, its owning
            // runnable must be in the tree, and that runnable must hold a leaf with the same SdId.
            if (this.TryGetVariableAccess(out variableAccess) &&
                this.TryGetRunnableElement(variableAccess, out runnableElement) &&
                TryGetVariableAccessElement(variableAccess, runnableElement, out variableAccessElement))
            {
                variableAccessElement.IsSelected = true;

                // The selection is replaced rather than extended, so only this one leaf stays
                // selected.
                this.SelectedModeSwitchPointViewModel.SelectedTreeElements.Clear();
                this.SelectedModeSwitchPointViewModel.SelectedTreeElements.Add(variableAccessElement);

                // The flag is raised only when focus will actually move, so the handler skips just
                // the call this assignment triggers and still handles a later user change.
                isFocuesChangedInternal = !(this.SelectedModeSwitchPointViewModel.FocusedElement == variableAccessElement);
                this.SelectedModeSwitchPointViewModel.FocusedElement = variableAccessElement;
            }
            else
            {
                // Only top-level elements are deselected here; the selection list and focus are
                // then cleared so the tree shows nothing chosen.
                foreach (ITreeElementViewModel element in this.SelectedModeSwitchPointViewModel.Elements)
                {
                    element.IsSelected = false;
                }
                this.SelectedModeSwitchPointViewModel.SelectedTreeElements.Clear();
                // Same rule as above: the flag is raised only if there is a focused element to
                // remove.
                isFocuesChangedInternal = this.SelectedModeSwitchPointViewModel.FocusedElement != null;
                this.SelectedModeSwitchPointViewModel.FocusedElement = null;
            }
            OnPropertyChanged(() => this.ActivationInfo);
        }


        /// <summary>
        /// Gets the tree element of the runnable that owns the mode switch point.
        /// </summary>
        /// <param name="eventSourceRef">The event source reference.</param>
        /// <param name="runnableElement">Corresponding runnable tree element.</param>
        /// <returns>
        /// <see langword="true"/> if the runnable element is available else return <see langword="false"/>
        /// </returns>
        private bool TryGetRunnableElement(IModeSwitchPoint eventSourceRef, out ReferrableTreeElementViewModel runnableElement)
        {
            runnableElement = null;
            // Returns during the first iteration, so only the first top-level element is searched,
            // which is the single root InitSelectedModeSwitchPoint adds; an empty tree yields
            // false.
            foreach (ReferrableTreeElementViewModel element in this.SelectedModeSwitchPointViewModel.Elements)
            {
                // Matches the runnable node whose wrapped element is the point's Owner, compared
                // with ==.
                runnableElement = element.Children.Cast<ReferrableTreeElementViewModel>().FirstOrDefault(c => c.Element == eventSourceRef.Owner);
                return runnableElement != null;
            }
            return false;
        }
        /// <summary>
        /// Gets the tree element of the mode switch point.
        /// </summary>
        /// <param name="variableAccess">Corresponding mode switch point.</param>
        /// <param name="runnableElement">Corresponding runnableElement entity.</param>
        /// <param name="variableAccessElement">Corresponding mode switch point tree element.</param>
        /// <returns>
        /// <see langword="true"/> if the mode switch point element is available else return <see langword="false"/>
        /// </returns>
        private bool TryGetVariableAccessElement(IModeSwitchPoint variableAccess, ReferrableTreeElementViewModel runnableElement, out ReferrableTreeElementViewModel variableAccessElement)
        {
            variableAccessElement = null;
            // runnableElement is non-null here because the caller's short-circuit chain only gets
            // this far after TryGetRunnableElement succeeded. Leaves are matched by SdId, not by
            // object identity.
            if (runnableElement.HasChildren)
            {
                foreach (ReferrableTreeElementViewModel accessElement in runnableElement.Children)
                {
                    if (accessElement.Element is IModeSwitchPoint)
                    {
                        if (accessElement.Element.SdId.Equals(variableAccess.SdId))
                        {
                            variableAccessElement = accessElement;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion Tab Actions


        /// <summary>
        /// Rebuilds the mode switch point tree after the runnable properties have changed.
        /// </summary>
        protected override void RefreshAfterRunnablePropertiesChanged()
        {
            // The current reference is captured before the tree is rebuilt and is set again only
            // if the point still exists and is not marked deleted.
            IModeSwitchPoint modeSwitchPoint = this.Element.EventSourceRef.Value;
            this.InitSelectedModeSwitchPoint();
            if (modeSwitchPoint != null && !modeSwitchPoint.IsDeleted)
            {
                this.Element.EventSourceRef.Set(modeSwitchPoint);
            }
            // Resyncs tree selection and focus to the reference: its leaf is selected, or the tree
            // is cleared if no matching point remains.
            this.OnChangedSelectedTreeElement();
            this.SelectedModeSwitchPointViewModel.IsExpanded = true;
        }
    }
}
