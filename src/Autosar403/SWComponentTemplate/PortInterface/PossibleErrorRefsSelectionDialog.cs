/*
 * Builds a selection tree for a client-server operation's possible errors and writes the user's
 * choice back to the operation. The tree has one root node for the interface that owns the
 * operation, with one child per error that interface declares. Errors the operation already
 * references start out selected. UpdateErrorRefs rebuilds the operation's references from the
 * selected children, so it only gives a meaningful result after CreateTree has filled the tree.
 */
using System;
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    public class PossibleErrorRefsSelectionDialog : CustomSelectionViewModel
    {   
        private readonly IClientServerOperation operation;

        public PossibleErrorRefsSelectionDialog(IClientServerOperation operation)
        {
            this.operation = operation;          
            FilteredTreeViewModel.SelectionMode = SelectionMode.MultipleWithCascade;
            FilteredTreeViewModel.IsExpanded = true;
            ShowPropertyView = false;
        }

        protected override void CreateTree(IBaseElement owner)
        {
            ReferrableTreeElementViewModel rootNode = new ReferrableTreeElementViewModel(operation.Owner as IClientServerInterface);
            FilteredTreeViewModel.Elements.Add(rootNode);
            CreateErrorNodes(operation.Owner as IClientServerInterface, rootNode);
            // With no possible errors on the interface the root has no children and stays
            // disabled, so there is nothing to pick.
            rootNode.IsEnabled = rootNode.HasChildren;
        }

        private void CreateErrorNodes(IClientServerInterface iface, ReferrableTreeElementViewModel rootNode)
        {
            foreach (var error in iface.PossibleErrors)
            {
                ReferrableTreeElementViewModel errorNode = new ReferrableTreeElementViewModel(error);
                rootNode.Children.Add(errorNode);
                errorNode.Owner = rootNode;
                // Pre-selecting errors already in the operation's references makes the dialog open
                // showing the current state instead of an empty selection.
                if (operation.PossibleErrorRefs.Contains(error))
                {
                    errorNode.IsSelected = true;
                    errorNode.SelectMinBranchOfParents();
                }
            }
        }


        /// <summary>
        /// Clearing first means any error the user deselected is dropped; re-adding follows tree
        /// order, so the references end up in the interface's PossibleErrors order. Only root
        /// children are read, and a null IsSelected counts as not selected.
        /// </summary>
        internal void UpdateErrorRefs()
        {
            operation.PossibleErrorRefs.Clear();
            foreach (var element in FilteredTreeViewModel.Elements)
            {
                foreach (ReferrableTreeElementViewModel child in element.Children)
                {
                    if (child.IsSelected.HasValue && child.IsSelected.Value)
                        operation.PossibleErrorRefs.Add((IApplicationError)child.Element);
                }
            }
        }
    }
}
