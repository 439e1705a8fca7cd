/*
 * Lets the user pick one RTE event from the internal behaviour that owns a runnable, offering only
 * events of the types given to the constructor. CreateTree puts the matching events under a single
 * root node labelled with rootText and attaches SelectedChangedHandler to every node. The handler
 * keeps the tree's SelectedTreeElements list in step with each node's IsSelected flag.
 * GetSelectedRteEvent and CanHitOkButton both read the first entry of that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class RteEventSelectionDialog : CustomSelectionViewModel
    {
        /// <summary>
        /// Event types to offer; an empty array makes IsSupportedElement reject every event, so the
        /// root node gets no children.
        /// </summary>
        private Type[] typesToShow;
        private readonly string rootText;
        /// <summary>
        /// The runnable whose owner supplies the events and whose wait points decide which events
        /// are disabled.
        /// </summary>
        private readonly IRunnableEntity runnableEntity;

        public RteEventSelectionDialog(string rootText, IRunnableEntity runnableEntity, params Type[] typesToShow)
        {
            this.rootText = rootText;
            this.typesToShow = typesToShow;
            this.runnableEntity = runnableEntity;
        }

        /// <summary>
        /// Overridden CreateTree Method.
        /// </summary>
        protected override void CreateTree(IBaseElement owner)
        {
            // The owner argument is not used; events come from the runnable's owner, and if that
            // owner is not an ISwcInternalBehavior no nodes are added at all.
            var swcInternalBehavior = runnableEntity.Owner as ISwcInternalBehavior;
            
            if (swcInternalBehavior != null)
            {
                var customTreeElement = new CustomTreeElementViewModel(this.rootText, null);
                customTreeElement.PropertyChanged += SelectedChangedHandler;
                FilteredTreeViewModel.Elements.Add(customTreeElement);

                foreach (var evt in swcInternalBehavior.Events)
                {
                    if (IsSupportedElement(evt.GetType()))
                    {
                        var treeElement = new ReferrableTreeElementViewModel(evt);
                        customTreeElement.Children.Add(treeElement);
                        treeElement.PropertyChanged += SelectedChangedHandler;

                        // An event that already triggers one of this runnable's wait points, or
                        // that already has a StartOnEventRef value, stays visible but disabled,
                        // and CanHitOkButton refuses it.
                        if (runnableEntity.WaitPoints.Count(x => x.TriggerRef.Value == evt) > 0 || evt.StartOnEventRef.Value != null)
                        {
                            treeElement.IsEnabled = false;
                        }
                    }
                }
                FilteredTreeViewModel.IsExpanded = true;
            }
        }

        private bool IsSupportedElement(Type type)
        {
            bool result = false;

            for (int i = 0; i < this.typesToShow.Length; i++)
            {
                // A match happens when the event's runtime type equals, derives from or implements
                // a listed type (IsAssignableFrom), or when a listed type is a subclass of the
                // event's type; the first match ends the loop.
                if (typesToShow[i].IsSubclassOf(type) || typesToShow[i].IsAssignableFrom(type))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        protected void SelectedChangedHandler(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                // Only ReferrableTreeElementViewModel nodes with a non-null IsSelected are synced;
                // the Contains checks keep the list free of duplicates when the same state is
                // reported twice.
                if (sender is ReferrableTreeElementViewModel treeElement && treeElement.IsSelected.HasValue && treeElement.IsSelected.Value == true)
                {
                    if (this.FilteredTreeViewModel.SelectedTreeElements.Contains(treeElement) == false)
                    {
                        this.FilteredTreeViewModel.SelectedTreeElements.Add(treeElement);
                    }
                }
                else if (sender is ReferrableTreeElementViewModel treeElement2 && treeElement2.IsSelected.HasValue && treeElement2.IsSelected.Value == false)
                {
                    if (this.FilteredTreeViewModel.SelectedTreeElements.Contains(treeElement2))
                    {
                        this.FilteredTreeViewModel.SelectedTreeElements.Remove(treeElement2);
                    }
                }
            }
        }

        /// <summary>
        /// The selected rte event.
        /// </summary>
        public IRTEEvent GetSelectedRteEvent()
        {
            // Returns the event wrapped by the first entry in SelectedTreeElements, or null when
            // the list is empty or that entry is not a node wrapping an IRTEEvent.
            return (this.FilteredTreeViewModel.SelectedTreeElements.Count > 0
                    && this.FilteredTreeViewModel.SelectedTreeElements[0] is ReferrableTreeElementViewModel 
                    && ((ReferrableTreeElementViewModel)this.FilteredTreeViewModel.SelectedTreeElements[0]).Element is IRTEEvent)
                ? (IRTEEvent)((ReferrableTreeElementViewModel)this.FilteredTreeViewModel.SelectedTreeElements[0]).Element
                : null;
        }

        /// <summary>
        /// Reimplemented CanHitOkButton Method.
        /// </summary>
        protected override bool CanHitOkButton()
        {
            // OK needs a non-empty selection, a focused ReferrableTreeElementViewModel, and a
            // first selected node that wraps an IRTEEvent and is enabled.
            return FilteredTreeViewModel.SelectedTreeElements.Count > 0
                    && FilteredTreeViewModel.FocusedElement is ReferrableTreeElementViewModel
                    && ((ReferrableTreeElementViewModel)FilteredTreeViewModel.SelectedTreeElements[0]).Element is IRTEEvent
                    && FilteredTreeViewModel.FocusedElement is ReferrableTreeElementViewModel
                    && ((ReferrableTreeElementViewModel)FilteredTreeViewModel.SelectedTreeElements[0]).Element is IRTEEvent
                    && ((ReferrableTreeElementViewModel)FilteredTreeViewModel.SelectedTreeElements[0]).IsEnabled;

        }
    }
}
