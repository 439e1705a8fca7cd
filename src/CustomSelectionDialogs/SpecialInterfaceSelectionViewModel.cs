/*
 * Builds the port interface selection tree through the base dialog, then prunes it so only
 * interfaces that the given port prototype accepts remain. CreateTree lets the base build the tree
 * and then walks each top-level element with IterateChildren, which recursively removes every
 * interface node rejected by CheckSetInterface.
 */
using System;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class SpecialInterfaceSelectionViewModel : ComplexSelectionViewModel
    {
        private readonly IPortPrototype portPrototype;

        public SpecialInterfaceSelectionViewModel(IPortPrototype portPrototype)
        {
            this.portPrototype = portPrototype;
        }

        protected override void CreateTree<TInterface>(IBaseElement owner, Predicate<TInterface> elementFilter)
        {
            // The base tree is built with no element filter, so all narrowing happens in the
            // pruning pass below.
            base.CreateTree<TInterface>(owner, null);

            foreach (ITreeElementViewModel treeElement in FilteredTreeViewModel.Elements)
            {
                IterateChildren(treeElement);
            }
        }

        private void IterateChildren(ITreeElementViewModel treeElementViewModel)
        {
            if (treeElementViewModel is ReferrableTreeElementViewModel referrableTreeElementViewModel)
            {
                if (referrableTreeElementViewModel.Element is IPortInterface portInterface
                    && !portPrototype.CheckSetInterface(portInterface))
                {
                    referrableTreeElementViewModel.Owner.Children.Remove(referrableTreeElementViewModel); 
                }
            }
            // Children are copied with ToList before recursing because a recursive call may remove
            // a child from this same collection while it would otherwise be enumerated.
            foreach (var variable in treeElementViewModel.Children.ToList())
            {
                IterateChildren(variable);
            }
        }
    }
}
