/*
 * Lets the user choose which mode declaration groups a runnable entity accesses, and then writes
 * that choice back as the runnable's mode access points. CreateTree builds a single tree for the
 * component that owns the runnable, with component, port, interface and mode group levels, and
 * covers only ports whose interface is a mode switch interface. Mode groups that an access point
 * of the runnable already references start out selected. ApplyChanges then brings the runnable's
 * access points in line with the tree: it deletes those whose group is no longer selected and adds
 * those that are newly selected. HasSelectedAccessPoint and NodeIsSelected compare model objects
 * by reference to link access points with tree nodes.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PModeGroupInAtomicSwcInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeGroupInAtomicSWCInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.Runnable
{
    public class ModeAccessPointSelectionDialog : CustomSelectionViewModel
    {
        /// <summary>
        /// Set once in the constructor. Its ModeAccessPoints collection is read to preselect tree
        /// nodes and is changed by ApplyChanges.
        /// </summary>
        private IRunnableEntity runnable;

        /// <summary>
        /// Multi-selection is enabled so that several port and mode group pairs can be chosen in
        /// one dialog session.
        /// </summary>
        public ModeAccessPointSelectionDialog(IRunnableEntity runnable)
        {
            FilteredTreeViewModel.SelectionMode = SelectionMode.MultiSelection;
            ShowPropertyView = false;
            FilteredTreeViewModel.IsExpanded = true;
            this.runnable = runnable;
        }

        protected override void CreateTree(IBaseElement owner)
        {
            // Takes the runnable's grandparent owner to be an atomic software component. If it is
            // not, this cast throws.
            IAtomicSwComponentType component = (IAtomicSwComponentType)runnable.Owner.Owner;
            ReferrableTreeElementViewModel componentNode = new ReferrableTreeElementViewModel(component);
            foreach (IPortPrototype port in component.Ports)
            {
                // Ports whose interface is missing or is not a mode switch interface get no node,
                // so nothing under them can be selected.
                IModeSwitchInterface modeSwitchInterface = port.GetInterface() as IModeSwitchInterface;
                if (modeSwitchInterface == null)
                {
                    continue;
                }

                ReferrableTreeElementViewModel portNode = new ReferrableTreeElementViewModel(port);
                componentNode.Children.Add(portNode);
                portNode.Owner = componentNode;

                ReferrableTreeElementViewModel interfaceNode = new ReferrableTreeElementViewModel(modeSwitchInterface);
                portNode.Children.Add(interfaceNode);
                interfaceNode.Owner = portNode;

                // An interface without a mode group keeps its port and interface nodes but has no
                // selectable leaf beneath them.
                if (modeSwitchInterface.ModeGroup.Value != null)
                {
                    ReferrableTreeElementViewModel modeGroupNode = new ReferrableTreeElementViewModel(modeSwitchInterface.ModeGroup.Value);
                    interfaceNode.Children.Add(modeGroupNode);
                    modeGroupNode.Owner = interfaceNode;
                    // Preselects the leaf when an access point of the runnable already references
                    // this exact port and group pair. A runnable with one access point on port P
                    // for group G therefore opens with the P/G leaf checked.
                    if (NodeIsSelected(port, modeSwitchInterface.ModeGroup.Value))
                    {
                        modeGroupNode.IsSelected = true;
                        modeGroupNode.SelectionChanged(true);
                    }
                }
            }
            FilteredTreeViewModel.Elements.Add(componentNode);
        }

        internal void ApplyChanges()
        {
            // ToArray takes a snapshot so that Delete can change ModeAccessPoints while the loop
            // is still running. Access points whose reference is unset are also deleted, because
            // HasSelectedAccessPoint returns false for them.
            foreach (IModeAccessPoint accessPoint in runnable.ModeAccessPoints.ToArray())
            {
                if (!HasSelectedAccessPoint(accessPoint))
                {
                    accessPoint.Delete();
                }
            }

            // Add ModeAccessPoints to the runnable based on the Port and ModeDeclarationGroup relation
            foreach (ITreeElementViewModel componentNode in FilteredTreeViewModel.Elements)
            {
                foreach (ReferrableTreeElementViewModel portNode in componentNode.Children)
                {
                    foreach (ReferrableTreeElementViewModel interfaceNode in portNode.Children)
                    {
                        foreach (ReferrableTreeElementViewModel modeGroupNode in interfaceNode.Children)
                        {
                            // The second check stops a second access point from being added when
                            // the same port and group pair is already referenced. Only leaves
                            // whose selection equals true are considered.
                            if (modeGroupNode.IsSelected == true && !NodeIsSelected((IPortPrototype)portNode.Element, (IModeDeclarationGroupPrototype)modeGroupNode.Element))
                            {
                                IModeAccessPoint newAccessPoint = runnable.ModeAccessPoints.AddNew(false);
                                // If the port element is a provided-port context reference, a
                                // P-side instance reference is built. Otherwise the element is
                                // cast to an R-port context reference, and that cast throws if the
                                // element is neither.
                                IContextPPortRef providedPort = portNode.Element as IContextPPortRef;
                                if (providedPort != null)
                                {
                                    IPModeGroupInAtomicSwcInstanceRef instanceRef = newAccessPoint.ModeGroupIref.SetNewPModeGroupInAtomicSwcInstanceRef(false);
                                    instanceRef.ContextPPortRef.Set(providedPort, null, null);
                                    instanceRef.TargetModeGroupRef.Set((IModeDeclarationGroupPrototype)modeGroupNode.Element, null, null);
                                }
                                else
                                {
                                    IRModeGroupInAtomicSWCInstanceRef instanceRef = newAccessPoint.ModeGroupIref.SetNewRModeGroupInAtomicSWCInstanceRef(false);
                                    instanceRef.ContextRPortRef.Set((IContextRPortRef)portNode.Element, null, null);
                                    instanceRef.TargetModeGroupRef.Set((IModeDeclarationGroupPrototype)modeGroupNode.Element, null, null);
                                }
                                // Names the access point only after its instance reference is
                                // filled in, so naming happens once port and group are set.
                                ModeAccessPointExtension.TrySetGeneratedShortName(newAccessPoint);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when some selected leaf holds the access point's target mode group and
        /// sits under the node of its context port. A missing instance reference returns false, so
        /// ApplyChanges deletes such access points.
        /// </summary>
        private bool HasSelectedAccessPoint(IModeAccessPoint accessPoint)
        {
            if (accessPoint.ModeGroupIref.Value == null)
            {
                return false;
            }

            IPortPrototype port = accessPoint.ModeGroupIref.Value.GetContextPort();
            IIdentifiable modeGroup = accessPoint.ModeGroupIref.Value.GetTargetModeGroup();
            foreach (ITreeElementViewModel componentNode in FilteredTreeViewModel.Elements)
            {
                foreach (ReferrableTreeElementViewModel portNode in componentNode.Children)
                {
                    if ((object)port == portNode.Element)
                    {
                        foreach (ReferrableTreeElementViewModel interfaceNode in portNode.Children)
                        {
                            foreach (ReferrableTreeElementViewModel modeGroupNode in interfaceNode.Children)
                            {
                                if ((object)modeGroup == modeGroupNode.Element && modeGroupNode.IsSelected == true)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tells whether the runnable already has an access point whose instance reference resolves
        /// to this port and this group, both compared by reference. CreateTree uses it for
        /// preselection and ApplyChanges uses it to avoid duplicates.
        /// </summary>
        private bool NodeIsSelected(IPortPrototype port, IModeDeclarationGroupPrototype modeDeclarationGroup)
        {
            return runnable.ModeAccessPoints.Any(i => i.ModeGroupIref.Value != null
                && (object)i.ModeGroupIref.Value.GetContextPort() == port
                && (object)i.ModeGroupIref.Value.GetTargetModeGroup() == modeDeclarationGroup);
        }
    }
}
