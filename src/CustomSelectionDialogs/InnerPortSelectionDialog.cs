/*
 * Single-selection dialog that lists the software component prototypes below a given owner, each
 * with the ports of its component type as child nodes. Set PreselectedContextComponent before the
 * tree is built: a port already among the selected elements gets focus only in the branch of that
 * prototype, and CreateTree clears the property afterwards. The OK button is enabled only when the
 * focused node wraps a port prototype.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class InnerPortSelectionDialog : CustomSelectionViewModel
    {
        public InnerPortSelectionDialog()
        {
            // Single selection keeps one focused node, which CanHitOkButton inspects.
            FilteredTreeViewModel.SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Single;
        }
        public ISwComponentPrototype PreselectedContextComponent { get; set; }

        protected override void CreateTree(IBaseElement owner)
        {
        
            // Queried prototypes are narrowed by RemoveNonChildElements against the owner and
            // copied with ToList before the tree is filled; each survivor becomes one top-level
            // branch.
            foreach (ISwComponentPrototype swComponentPrototype in RemoveNonChildElements(DialogManager.QueryElements<ISwComponentPrototype>(), owner).ToList())
            {
                FilteredTreeViewModel.Elements.Add(CreateTreeBranch(swComponentPrototype));
            }
            
            //Has to be reseted to be used from different context.
            PreselectedContextComponent = null;
        }
        private ITreeElementViewModel CreateTreeBranch(ISwComponentPrototype swComponentPrototype)
        {
            var swcPrototypeNode = new ReferrableTreeElementViewModel(swComponentPrototype);
            // When the prototype's type reference does not resolve, the branch is returned with no
            // port children.
            var swcType = swComponentPrototype.TypeTref.Value;
            if (swcType != null)
            {
                foreach (var feature in swcType.Ports)
                {
                    ITreeElementViewModel node = new ReferrableTreeElementViewModel(feature);
                    node.Owner = swcPrototypeNode;
                    swcPrototypeNode.Children.Add(node);
                    // The context check matters because several prototypes can share one component
                    // type and thus the same port objects; without it, every such branch would
                    // claim focus and the last one built would win.
                    if (FilteredTreeViewModel.SelectedElements != null &&
                     FilteredTreeViewModel.SelectedElements.Contains(feature) &&
                     PreselectedContextComponent == swComponentPrototype)
                    {
                        FilteredTreeViewModel.FocusedElement = node;
                    }
                }
            }

            return swcPrototypeNode;
        }
        
        protected override bool CanHitOkButton()
        {
            //Okay button should be activated when the port was selected from the list
            //Selecting of the unpacked element or child element type should not be possible.
            if (FilteredTreeViewModel.Elements.Count == 0) { return false; }
            // With nothing focused there is nothing to confirm.
            if (FilteredTreeViewModel.FocusedElement == null) { return false; }
           
            bool canHitOkButton = true;
            // This direct cast assumes every focusable node is a ReferrableTreeElementViewModel,
            // which holds for all nodes CreateTree builds.
            var selectedElement = (ReferrableTreeElementViewModel)FilteredTreeViewModel.FocusedElement;
            
            // Component prototype nodes are rejected, so only port leaves can confirm the dialog.
            if (selectedElement is not null && selectedElement.Element is not IPortPrototype) canHitOkButton = false;
            return canHitOkButton;
        }
    }
}
