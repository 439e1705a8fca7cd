namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;

    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
    using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
    using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
    using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

    /// <summary>
    /// View Model for Events that have an EventSourceRef of type IVariableAccess.
    /// See [AUTOSAR_3.0.1] chapter 5.3.20 and following i.e. IVariableAccess.
    /// </summary>
    /// <typeparam name="TNamedEntity">The type of the entity to edit.</typeparam>
    /// <typeparam name="TDialog">The type of the dialog for the entity.</typeparam>
    public abstract class BaseRteEventSourceRefViewModel<TNamedEntity, TDialog>
        : BaseRteEventViewModel<TNamedEntity, TDialog>
        where TNamedEntity : IRTEEvent, IIdentifiable
        where TDialog : BaseView, new()
    {
        #region Attributes

#pragma warning disable SA1401
        protected FilteredTreeViewModel selectedDataAccessViewModel;
#pragma warning restore SA1401

        /// <summary>
        /// Field that indicates focus changed due to changes of the event data in the editor.
        /// </summary>
        protected bool isFocuesChangedInternal;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the view model for the selecte data access.
        /// </summary>
        public FilteredTreeViewModel SelectedDataAccessViewModel
        {
            get { return this.selectedDataAccessViewModel; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseRteEventSourceRefViewModel{TNamedEntity, TDialog}"/> class.
        /// </summary>
        protected BaseRteEventSourceRefViewModel()
        {
            // The dialog needs extra height to fit the data access tree.
            this.DialogMinHeight = 560;
        }

        #endregion

        #region Methodes

        /// <summary>
        /// The event handler the view model registers in the selected variable access to handle modificaitions.
        /// </summary>
        /// <param name="sender">The information about the sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        internal virtual void OnFocusedDataElementChanged(object sender, EventArgs e)
        {
            // In read-only mode the event source reference is never changed from the tree.
            if (this.IsReadOnly == true)
            {
                return;
            }

            // The flag is set by OnChangedSelectedTreeElement just before it moves the focus
            // itself, so the focus change that follows is swallowed once here instead of being
            // written back into the event.
            if (this.isFocuesChangedInternal == true)
            {
                this.isFocuesChangedInternal = false;
                return;
            }

            // Act on the tree only when exactly one element is selected and it wraps an
            // IVariableAccess; zero, several, or a runnable node all fall to the else branch,
            // which clears the event source reference.
            if (this.selectedDataAccessViewModel.SelectedTreeElements.Count == 1
                && ((ReferrableTreeElementViewModel)this.selectedDataAccessViewModel.SelectedTreeElements[0]).Element is IVariableAccess)
            {
                var variableAccessField = ((ReferrableTreeElementViewModel)this.selectedDataAccessViewModel.SelectedTreeElements[0]).Element as IVariableAccess;

                // EventSourceRef is only announced when the setter reports success; a rejected
                // access leaves the reference and its binding untouched.
                if (variableAccessField != null && this.TrySetVariableAccess(variableAccessField))
                {
                    this.OnPropertyChanged("EventSourceRef");
                }
            }
            else
            {
                // The result of clearing is ignored and EventSourceRef is announced either way, so
                // the view always rereads the reference after a deselection.
                this.TrySetVariableAccess(null);
                this.OnPropertyChanged("EventSourceRef");
            }

            // ActivationInfo is refreshed on every path that gets past the guards, because it
            // depends on the event source reference.
            this.OnPropertyChanged(() => this.ActivationInfo);
        }

        /// <summary>
        /// Tries to get the property descriptor of the IVariableAccess that is referenced by the event.
        /// </summary>
        /// <param name="variableAccess">[out] The requested property descriptor.</param>
        /// <returns>False, if no property descriptor could be found.</returns>
        protected abstract bool TryGetVariableAccessPropertyDescriptor(out IARPropertyDescriptor<IVariableAccess> variableAccess);

        /// <summary>
        /// Tries to set the IVariableAccess that is referenced by the event.
        /// </summary>
        /// <param name="variableAccess">The variable access to set.</param>
        /// <returns>False, if the variable access could not be set.</returns>
        protected abstract bool TrySetVariableAccess(IVariableAccess variableAccess);

        /// <summary>
        /// Tries to get the IVariableAccess that is referenced by the event.
        /// </summary>
        /// <param name="variableAccess">The requested IVariableAccess.</param>
        /// <returns>False, if no IVariableAccess could be found.</returns>
        protected bool TryGetVariableAccess(out IVariableAccess variableAccess)
        {
            variableAccess = null;

            IARPropertyDescriptor<IVariableAccess> variableAccessPropertyDescriptor;
            if (this.TryGetVariableAccessPropertyDescriptor(out variableAccessPropertyDescriptor))
            {
                if (variableAccessPropertyDescriptor != null)
                {
                    variableAccess = variableAccessPropertyDescriptor.Value;
                    // True only when the descriptor exists and its value is non-null, so an event
                    // with no source reference reports false.
                    return variableAccess != null;
                }
            }

            return false;
        }

        protected override void OnSelectedTabChange()
        {
            // don't select an attribute again in case the tab was not changed, this is done because other properties might cause on selectedTabChanged
            if (this.selectedTabItem != null && this.selectedTabItem.Name.Equals(ADVANCED_TAB_NAME))
            {
                this.OnChangedSelectedTreeElement();
            }

            this.selectedTabItem = this.SelectedTabItem;
            // An empty property name tells WPF bindings that all properties of this view model
            // changed.
            this.OnPropertyChanged(string.Empty);
            base.OnSelectedTabChange();
        }

        /// <summary>
        /// handles the changed selected tree element by selecting the currently selected
        /// source reference in the data access combobox.
        /// </summary>
        protected void OnChangedSelectedTreeElement()
        {
            IVariableAccess variableAccess;
            ReferrableTreeElementViewModel runnableElement;
            ReferrableTreeElementViewModel variableAccessElement;

            // All three lookups must succeed; if any fails, the tree is cleared so that no stale
            // selection remains.
            if (this.TryGetVariableAccess(out variableAccess)
                && this.TryGetRunnableElement(variableAccess, out runnableElement)
                && TryGetVariableAccessElement(variableAccess, runnableElement, out variableAccessElement))
            {
                // The element is marked selected and also placed as the sole entry of
                // SelectedTreeElements, keeping both selection states in step.
                variableAccessElement.IsSelected = true;

                this.selectedDataAccessViewModel.SelectedTreeElements.Clear();
                this.selectedDataAccessViewModel.SelectedTreeElements.Add(variableAccessElement);
                // The flag is raised only when the focused element will really change; if focus
                // already sits on this element no change notification is expected, and a raised
                // flag would swallow the next user pick instead.
                this.isFocuesChangedInternal = this.selectedDataAccessViewModel.FocusedElement == variableAccessElement ? false : true;
                this.selectedDataAccessViewModel.FocusedElement = variableAccessElement;
            }
            else
            {
                // Only top-level elements are deselected here; child elements keep their
                // IsSelected value.
                foreach (var item in this.selectedDataAccessViewModel.Elements)
                {
                    item.IsSelected = false;
                }

                this.selectedDataAccessViewModel.SelectedTreeElements.Clear();
                // The flag is raised only when something is focused; with no focus no change
                // notification follows, and a raised flag would swallow the next user pick.
                this.isFocuesChangedInternal = this.selectedDataAccessViewModel.FocusedElement != null;
                this.selectedDataAccessViewModel.FocusedElement = null;
            }

            this.OnPropertyChanged(() => this.ActivationInfo);
        }

        /// <summary>
        /// Tries to determine the tree element of the runnable that owns the variable access referenced by the Event.
        /// </summary>
        /// <param name="eventSourceRef">The variable access referenced by the event.</param>
        /// <param name="runnableElement">[out] The tree element of the owning runnable.</param>
        /// <returns>False, if the runnable element could not be determined.</returns>
        private bool TryGetRunnableElement(
            IVariableAccess eventSourceRef,
            out ReferrableTreeElementViewModel runnableElement)
        {
            runnableElement = null;

            // Only the first top-level element is searched: the loop returns on its first pass, so
            // a runnable under any later top-level element is not found. An empty tree returns
            // false.
            foreach (ReferrableTreeElementViewModel treeElement in this.selectedDataAccessViewModel.Elements)
            {
                // The runnable node is matched by reference equality against the owner of the
                // variable access.
                runnableElement = treeElement.Children.Cast<ReferrableTreeElementViewModel>()
                    .FirstOrDefault(c => c.Element == eventSourceRef.Owner);

                return runnableElement != null;
            }

            return false;
        }

       /// <summary>
        /// Tries to determine the <see cref="ReferrableTreeElementViewModel"/> that represents the given <paramref name="eventSourceRef" />
        /// Within DataElements of the given <paramref name="runnableElement" />.
        /// </summary>
        /// <param name="eventSourceRef">The event to examine for its referenced attribute path.</param>
        /// <param name="runnableElement">The runnableElement to use for searching the 7variaqble access</param>
        /// <param name="variableAccessElement">[out] The requested <see cref="ReferrableTreeElementViewModel"/>.</param>
        /// <returns>False, if the requested <paramref name="variableAccessElement" /> could not be determined.</returns>
        private static bool TryGetVariableAccessElement(
            IVariableAccess eventSourceRef,
            ReferrableTreeElementViewModel runnableElement,
            out ReferrableTreeElementViewModel variableAccessElement)
        {
            variableAccessElement = null;

            // Read1_0 has no child, slelecting none
            if (runnableElement.HasChildren)
            {
                foreach (ReferrableTreeElementViewModel dataElement in runnableElement.Children)
                {
                    if (dataElement.Element is IVariableAccess)
                    {
                        // Matching uses SdId rather than object identity, so a tree element
                        // wrapping a different instance with the same SdId still counts as the
                        // referenced access.
                        if (dataElement.Element.SdId.Equals(eventSourceRef.SdId))
                        {
                            variableAccessElement = dataElement;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
