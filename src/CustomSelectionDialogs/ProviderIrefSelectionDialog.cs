/*
 * Offers a tree of software component prototypes in which each branch lists the P and PR ports of
 * the prototype's component type. CreateTree picks the prototypes and builds branches,
 * CreateTreeBranch also focuses a preselected port, and CanHitOkButton accepts only a focused P or
 * PR port node. PreselectedContextComponent must be set before CreateTree to have any effect,
 * because CreateTree clears it.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using System;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    /// <summary>
    /// The provider inner reference selection dialog.
    /// </summary>
    public class ProviderIrefSelectionDialog : CustomSelectionViewModel
    {
        /// <summary>
        /// Prototype whose branch should receive focus for a port already in SelectedElements; it
        /// is cleared at the end of CreateTree.
        /// </summary>
        public ISwComponentPrototype PreselectedContextComponent { get; set; }

        /// <summary>
        /// Optional extra test applied to each prototype after RemoveNonChildElements; null admits
        /// all of them.
        /// </summary>
        public Predicate<ISwComponentPrototype> ComponentPrototypeFilter { get; set; }

        /// <inheritdoc />
        protected override void CreateTree(IBaseElement owner)
        {
            var swComponentPrototypes = DialogManager.QueryElements<ISwComponentPrototype>();
            var filteredPrototypes = RemoveNonChildElements(swComponentPrototypes, owner).ToList();
            foreach (ISwComponentPrototype swComponentPrototype in filteredPrototypes)
            {
                if (ComponentPrototypeFilter == null || ComponentPrototypeFilter(swComponentPrototype))
                {
                    FilteredTreeViewModel.Elements.Add(CreateTreeBranch(swComponentPrototype));
                }
            }

            // Clearing it makes the preselection a one-time hint: a later rebuild focuses nothing
            // unless the caller sets it again.
            PreselectedContextComponent = null;
        }

        private ITreeElementViewModel CreateTreeBranch(ISwComponentPrototype swComponentPrototype)
        {
            ReferrableTreeElementViewModel treeElement = new ReferrableTreeElementViewModel(swComponentPrototype);

            // A prototype without a type becomes a childless node; focusing it keeps OK disabled
            // because its Element is not a port.
            var swComponentType = swComponentPrototype.TypeTref.Value;
            if (swComponentType != null)
            {
                var swComponentRequires = swComponentType.Ports.Where(x => x is IPPortPrototype || x is IPRPortPrototype);
                foreach (var swComponentRequire in swComponentRequires)
                {
                    var treeElementRequire = new ReferrableTreeElementViewModel(swComponentRequire);
                    treeElementRequire.Owner = treeElement;
                    treeElement.Children.Add(treeElementRequire);

                    // Ports come from the type, so prototypes that share a type share port
                    // objects, and the context check focuses only the node under the preselected
                    // prototype. If several of its ports are in SelectedElements, the last one
                    // visited keeps focus.
                    if (FilteredTreeViewModel.SelectedElements != null &&
                        FilteredTreeViewModel.SelectedElements.Contains(swComponentRequire) &&
                        this.PreselectedContextComponent == swComponentPrototype)
                    {
                        FilteredTreeViewModel.FocusedElement = treeElementRequire;
                    }
                }
            }

            return treeElement;
        }

        /// <inheritdoc />
        protected override bool CanHitOkButton()
        {
            if (FilteredTreeViewModel.Elements.Count == 0)
            {
                return false;
            }

            if (FilteredTreeViewModel.FocusedElement == null)
            {
                return false;
            }

            bool hasValidClass = true;

            var treeViewModel = (ReferrableTreeElementViewModel)FilteredTreeViewModel.FocusedElement;
            // R ports never appear in this tree, and focused component prototype nodes fail this
            // test as well.
            if (treeViewModel != null && ((!(treeViewModel.Element is IPPortPrototype)) && (!(treeViewModel.Element is IPRPortPrototype))))
            {
                hasValidClass = false;
            }

            return hasValidClass;
        }
    }
}
