/*
 * Lets the user tick, with several selections allowed, which ports of a behavior's owning atomic
 * component are chosen. The constructor captures the behavior and its owner. CreateTree builds one
 * root named after that component, with a child for each port that has an interface, and pre-ticks
 * the ports the behavior's port API options already reference. SelectedChangedHandler keeps
 * SelectedTreeElements in step with each node's IsSelected, and GetSelectedElements turns that
 * collection back into domain elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class PortApiOptionSelectionDialog : CustomSelectionViewModel
    {
        /// <summary>
        /// Behavior whose PortApiOptions decide which ports start ticked; it stays null when the
        /// constructor receives null.
        /// </summary>
        private readonly ISwcInternalBehavior element;
        /// <summary>
        /// Set only when the behavior's owner is an atomic component; while it is null, CreateTree
        /// builds no tree at all.
        /// </summary>
        private readonly IAtomicSwComponentType atomicSwComponentType;
        /// <summary>
        /// Root node created by CreateTree; CreateAddSubTreeItem attaches port nodes beneath it, so
        /// it must exist before any port node is added.
        /// </summary>
        private CustomTreeElementViewModel customTreeElement;

        public PortApiOptionSelectionDialog(ISwcInternalBehavior element)
        {
            // A null behavior leaves every field null and the tree settings untouched, so the
            // dialog opens empty.
            if (element != null)
            {
                this.element = element;
                atomicSwComponentType = this.element.Owner as IAtomicSwComponentType;
                FilteredTreeViewModel.SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Multiple;
                ShowPropertyView = false;
                FilteredTreeViewModel.IsExpanded = true;
            }
        }

        protected override void CreateTree(IBaseElement owner)
        {
            if (atomicSwComponentType != null)
            {
                // The root is a custom node rather than a wrapped domain element, yet it is
                // subscribed to the same handler as the port nodes.
                customTreeElement = new CustomTreeElementViewModel(atomicSwComponentType.ShortName.Value, null);
                customTreeElement.PropertyChanged += SelectedChangedHandler;
                FilteredTreeViewModel.Elements.Add(customTreeElement);
                var ports = atomicSwComponentType.Ports;
                foreach (IPortPrototype port in ports)
                {
                    // Ports whose GetInterface returns null get no node and cannot be chosen.
                    if (CheckHasInterfaceTref(port))
                    {
                        var addSubTreeItem = CreateAddSubTreeItem(port);

                        // The handler is attached inside CreateAddSubTreeItem before IsSelected is
                        // set here. Any IsSelected change notification for a pre-ticked port
                        // therefore reaches SelectedChangedHandler, which adds the node to
                        // SelectedTreeElements.
                        bool containsPortRef = ContainsPortRef(port);
                        addSubTreeItem.IsSelected = containsPortRef;
                        addSubTreeItem.SelectionChanged(containsPortRef);
                    }
                }
                FilteredTreeViewModel.IsExpanded = true;
            }
        }

        private static bool CheckHasInterfaceTref(IPortPrototype port)
        {
            return port.GetInterface() != null;
        }

        private bool ContainsPortRef(IPortPrototype port)
        {
            // Matching is by SdId, not by object reference, and options whose PortRef is unset are
            // skipped. This runs only when atomicSwComponentType is non-null, which implies
            // element is non-null.
            return element.PortApiOptions.Any(t => t.PortRef.Value != null && t.PortRef.Value.SdId == port.SdId);
        }

        private ReferrableTreeElementViewModel CreateAddSubTreeItem(IPortPrototype port)
        {
            var elem = new ReferrableTreeElementViewModel(port);
            elem.PropertyChanged += SelectedChangedHandler;
            customTreeElement.Children.Add(elem);
            elem.Owner = customTreeElement;
            return elem;
        }

        protected void SelectedChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Other property notifications are ignored, as are senders that are not
            // ReferrableTreeElementViewModel and any whose IsSelected is null. A true value adds
            // the node once, because the Contains check prevents duplicates, and false removes it
            // if present.
            if (eventArgs.PropertyName == "IsSelected")
            {
                if (sender is ReferrableTreeElementViewModel { IsSelected: not null } referrableTreeElementViewModel && referrableTreeElementViewModel.IsSelected.Value)
                {
                    if (!FilteredTreeViewModel.SelectedTreeElements.Contains(referrableTreeElementViewModel))
                    {
                        FilteredTreeViewModel.SelectedTreeElements.Add(referrableTreeElementViewModel);
                    }
                }
                else if (sender is ReferrableTreeElementViewModel { IsSelected: not null } deselectedElement
                         && !deselectedElement.IsSelected.Value
                         && FilteredTreeViewModel.SelectedTreeElements.Contains(deselectedElement))
                {
                    FilteredTreeViewModel.SelectedTreeElements.Remove(deselectedElement);
                }
            }
        }

        public IEnumerable<IBaseElement> GetSelectedElements()
        {
            List<IBaseElement> list = new List<IBaseElement>();

            // Builds a new list in the order of SelectedTreeElements. Nodes of neither recognised
            // view model type are skipped, and an empty selection yields an empty list.
            foreach (ITreeElementViewModel elem in FilteredTreeViewModel.SelectedTreeElements)
            {
                if (elem is ReferrableTreeElementViewModel referrableTreeElementView)
                {
                    list.Add(referrableTreeElementView.Element);
                }
                else
                {
                    if (elem is BaseElementTreeElementViewModel baseElementTreeElem)
                    {
                        list.Add(baseElementTreeElem.Element);
                    } 
                }
            }
            
            return list;
        }
    }
}
