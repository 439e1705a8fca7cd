/*
 * Builds a selection tree of the internal behavior's parameters for which IsComAxis returns true,
 * under four folders: constant memories, instance, ports and shared. Port entries come from the
 * IRPortPrototype ports of the owning atomic component whose interface is an IParameterInterface,
 * nested as port, then interface, then parameter. Each leaf wraps a ParameterInstance that pairs
 * the parameter with its port, or with null outside the ports folder. A leaf equal to the
 * preselected instance is selected while the tree is built, and the OK button depends on a leaf
 * being selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    internal class ComAxisParameterSelectionDialog : CustomSelectionViewModel
    {
        private readonly ISwcInternalBehavior _internalBehavior;
        internal ParameterInstance? PreselectedParameterInstance { get; }

        internal ComAxisParameterSelectionDialog(ISwcInternalBehavior internalBehavior, ParameterInstance? preselectedParameterInstance)
        {
            _internalBehavior = internalBehavior;
            PreselectedParameterInstance = preselectedParameterInstance;
        }

        /// <summary>
        /// The owner argument is not used; the tree is built from the behavior passed to the
        /// constructor.
        /// </summary>
        protected override void CreateTree(IBaseElement owner)
        {
            CreateTreeInternal();
        }

        internal void CreateTreeInternal()
        {
            CustomTreeElementViewModel constantMemoryTreeElement = new(Resources.TreeNodeLabelConstantMemories);
            CustomTreeElementViewModel instanceTreeElement = new(Resources.TreeNodeLabelInstance);
            CustomTreeElementViewModel portsTreeElement = new(Resources.TreeNodeLabelPorts);
            CustomTreeElementViewModel sharedTreeElement = new(Resources.TreeNodeLabelShared);

            // Folders are filled first and then added to the tree in a different order (constant
            // memories, instance, ports, shared), so the display order is set by the Add calls
            // below, not by these fill calls.
            AddParameterDataPrototypesFromList(constantMemoryTreeElement, _internalBehavior.ConstantMemorys);
            AddParameterDataPrototypesFromList(instanceTreeElement, _internalBehavior.PerInstanceParameters);
            AddParameterDataPrototypesFromList(sharedTreeElement, _internalBehavior.SharedParameters);
            AddPortParameters(portsTreeElement);

            FilteredTreeViewModel.Elements.Add(constantMemoryTreeElement);
            FilteredTreeViewModel.Elements.Add(instanceTreeElement);
            FilteredTreeViewModel.Elements.Add(portsTreeElement);
            FilteredTreeViewModel.Elements.Add(sharedTreeElement);
        }

        private void AddParameterDataPrototypesFromList(CustomTreeElementViewModel folderTreeElement, IEnumerable<IParameterDataPrototype> parameterList)
        {
            // Parameters without the com axis flag get no node, but the folder itself is still
            // added to the tree even when it ends up empty.
            foreach (IParameterDataPrototype parameter in parameterList.Where(param => param.IsComAxis()))
            {
                // Null port, because these parameters are reached directly from the behavior
                // rather than through a port.
                AddParameterInstanceTreeElement(folderTreeElement, parameter, null);
            }
        }

        private void AddPortParameters(CustomTreeElementViewModel portsFolderTreeElement)
        {
            // When the behavior's owner is not an atomic component, the ports folder stays empty
            // but is still shown.
            if (_internalBehavior.Owner is IAtomicSwComponentType atomicSwComponentType)
            {
                foreach (var portPrototype in atomicSwComponentType.Ports.OfType<IRPortPrototype>())
                {
                    var paramterInterface = portPrototype.GetInterface() as IParameterInterface;
                    // Ports whose interface is not a parameter interface get no node. A matching
                    // port and its interface node are added even if none of its parameters passes
                    // the com axis filter.
                    if (paramterInterface != null)
                    {
                        ReferrableTreeElementViewModel portPrototypeTreeElement = new(portPrototype);
                        portsFolderTreeElement.Children.Add(portPrototypeTreeElement);
                        // Owner is set on every node alongside the Children link, so each node can
                        // reach its parent.
                        portPrototypeTreeElement.Owner = portsFolderTreeElement;

                        ReferrableTreeElementViewModel parameterInterfaceTreeElement = new(paramterInterface);
                        portPrototypeTreeElement.Children.Add(parameterInterfaceTreeElement);
                        parameterInterfaceTreeElement.Owner = portPrototypeTreeElement;

                        foreach (var parameter in paramterInterface.Parameters.Where(param => param.IsComAxis()))
                        {
                            AddParameterInstanceTreeElement(parameterInterfaceTreeElement, parameter, portPrototype);
                        }
                    }
                }
            }
        }

        private void AddParameterInstanceTreeElement(TreeElementViewModel ownerTreeElement, IParameterDataPrototype parameter, IRPortPrototype? port)
        {
            ParameterInstanceTreeElementViewModel parameterInstanceTreeElement = new(new ParameterInstance(port, parameter));
            ownerTreeElement.Children.Add(parameterInstanceTreeElement);
            parameterInstanceTreeElement.Owner = ownerTreeElement;

            // Every matching leaf is selected, so a preselection equal to more than one leaf would
            // add each of them to the selection.
            if (parameterInstanceTreeElement.ParameterInstance.Equals(PreselectedParameterInstance))
            {
                parameterInstanceTreeElement.IsSelected = true;
                SetSelectedTreeNode(parameterInstanceTreeElement);
            }
        }

        internal ParameterInstance? GetSelectedParameterInstance()
        {
            // OfType skips folder, port and interface nodes, so selecting only those yields null.
            // Of several selected leaves, only the first is returned.
            return FilteredTreeViewModel.SelectedTreeElements.OfType<ParameterInstanceTreeElementViewModel>().FirstOrDefault()?.ParameterInstance;
        }

        protected override bool CanHitOkButton()
        {
            // Keeps OK disabled until a parameter leaf, not a folder or port node, is selected.
            return GetSelectedParameterInstance() != null;
        }

        internal void SetSelectedTreeNode(ParameterInstanceTreeElementViewModel parameterInstance)
        {
            // Adds to the existing selection without clearing it.
            FilteredTreeViewModel.SelectedTreeElements.Add(parameterInstance);
        }
    }
}
