/*
 * Lists, as a single-select tree, every implementation data type of category VALUE or
 * TYPE_REFERENCE in the project's AUTOSAR packages, and pre-checks the one that the given
 * port-defined argument value already references through ValueTypeTref. CreateTree starts from the
 * root packages, and CreateNodes walks into sub-packages recursively, giving each package that
 * holds matching types its own node. SelectedChangedHandler mirrors the check state into
 * SelectedTreeElements, and GetSelectedElements turns that into the chosen data type elements.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
    using SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode;
    using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
    using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ImplementationDataTypes;
    using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
    using torneTec.SystemDesk.Entities.EntityFoundation.Core;

    public class PortDefinedArgumentValueSelectionDialog : CustomSelectionViewModel
    {
        private readonly IPortDefinedArgumentValue element;
        private readonly IAUTOSAR rootAutosar;

        public PortDefinedArgumentValueSelectionDialog(IPortDefinedArgumentValue element)
        {
            // With a null element every field stays unset, so rootAutosar remains null and
            // CreateTree then builds no nodes.
            if (element != null)
            {
                this.element = element;
                // Reads the root AUTOSAR object of the element's project; CreateTree draws the
                // whole tree from it.
                this.rootAutosar = this.element.GetProject().RootAUTOSAR.Value;
                SelectionMode = SelectionMode.SingleSelection;
                ShowPropertyView = true;
                IsExpanded = true;
            }
        }

        protected override void CreateTree(IBaseElement owner)
        {
            if (rootAutosar != null)
            {
                this.CreateNodes(rootAutosar.ArPackages.ToList());
                IsExpanded = true;
            }
        }

        /// <summary>
        /// Package nodes are always added to Elements, not nested: a package A holding package B
        /// yields two top-level nodes, A before B, each only if it has matching types.
        /// </summary>
        private void CreateNodes(List<IARPackage> arPackages)
        {
            foreach (var arPackage in arPackages)
            {
                // Tracks whether the package got at least one child; packages without matching
                // types get no node, though their sub-packages are still searched.
                var isNewItem = false;

                var topNode = new CustomTreeElementViewModel(arPackage.ShortName.Value);
                topNode.PropertyChanged += SelectedChangedHandler;

                var implementationDataTypes =
                    arPackage.Elements.OfType<IImplementationDataType>()
                             .Where(t => t.Category.Value == "VALUE" || t.Category.Value == "TYPE_REFERENCE")
                             .ToList();

                foreach (var data in implementationDataTypes)
                {
                    var treeViewItem = this.CreateSubTreeItem(data);
                    // Set after CreateSubTreeItem has attached the handler, so a pre-checked type
                    // reaches SelectedTreeElements if setting IsSelected raises PropertyChanged.
                    treeViewItem.IsSelected = this.ContainsDataType(data);
                    topNode.Children.Add(treeViewItem);
                    isNewItem = true;
                }
                if (isNewItem) Elements.Add(topNode);
                if (arPackage.ArPackages.Count > 0) this.CreateNodes(arPackage.ArPackages.ToList());
            }
        }

        private bool ContainsDataType(IImplementationDataType implementationDataType)
        {
            // Matches by SdId rather than object identity; with no referenced type, nothing is
            // pre-checked.
            return this.element.ValueTypeTref.Value != null && this.element.ValueTypeTref.Value.SdId == implementationDataType.SdId;
        }

        private ReferrableTreeElementViewModel CreateSubTreeItem(IImplementationDataType dataType)
        {
            ReferrableTreeElementViewModel tree;
            tree = new ReferrableTreeElementViewModel(dataType);
            tree.PropertyChanged += SelectedChangedHandler;
            return tree;
        }

        /// <summary>
        /// Unlike the exclusive area dialog, unchecking here only drops the node from
        /// SelectedTreeElements; no removal record is kept.
        /// </summary>
        protected void SelectedChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                var changedViewModel = sender as ReferrableTreeElementViewModel;
                if (changedViewModel != null && changedViewModel.IsSelected)
                {
                    if (!SelectedTreeElements.Contains(changedViewModel))
                    {
                        SelectedTreeElements.Add(changedViewModel);
                    }
                }
                else if (changedViewModel != null && !changedViewModel.IsSelected && SelectedTreeElements.Contains(changedViewModel))
                {
                    SelectedTreeElements.Remove(changedViewModel);
                }
            }
        }

        /// <summary>
        /// Returns the model elements behind checked nodes; package nodes are skipped because they
        /// are neither wrapper type.
        /// </summary>
        public IEnumerable<IBaseElement> GetSelectedElements()
        {
            var returnList = new List<IBaseElement>();
            foreach (var selectedTreeElement in SelectedTreeElements)
            {
                if (selectedTreeElement is ReferrableTreeElementViewModel)
                {
                    returnList.Add(((ReferrableTreeElementViewModel)selectedTreeElement).Element);
                }
                else
                {
                    if (selectedTreeElement is BaseElementTreeElementViewModel)
                    {
                        returnList.Add(((BaseElementTreeElementViewModel)selectedTreeElement).Element);
                    }
                }
            }
            return returnList;
        }
    }
}
