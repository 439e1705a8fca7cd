/*
 * Shows a multi-check tree of a software component's ports and their NV data elements, and turns
 * the checked entries into NV block data mappings on the given NV block descriptor. CreateTree
 * builds root, port and data-element nodes and pre-checks pairs that already have a mapping.
 * ApplyData later reads the checks back, so it needs CreateTree to have run first. Each port kind
 * is tied to one mapping role: a P-port to ReadNvData, an R-port to WrittenNvData and a PR-port to
 * WrittenReadNvData. ApplyData adds mappings for newly checked pairs, then prunes references that
 * are invalid or unchecked, and removes mappings that end up empty.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent
{
    public class NvBlockDataMappingsSelectionDialog : CustomSelectionViewModel
    {
        /// <summary>
        /// Descriptor whose NvBlockDataMappings the dialog reads and edits; its Owner is the
        /// component whose ports fill the tree.
        /// </summary>
        private readonly INvBlockDescriptor element;

        public NvBlockDataMappingsSelectionDialog(INvBlockDescriptor element)
            : base()
        {
            this.element = element;
            // MultiCheck lets several data elements be checked at once; each checked element
            // becomes its own mapping in ApplyData.
            this.FilteredTreeViewModel.SelectionMode = SelectionMode.MultiCheck;
            this.ShowPropertyView = true;
            this.FilteredTreeViewModel.IsExpanded = true;
        }

        /// <summary>
        /// Names the three variable-reference slots of a mapping; IsInvalid ties each one to the
        /// port kind it accepts.
        /// </summary>
        internal enum NvDataMappingRole
        {
            ReadNvData,
            WrittenNvData,
            WrittenReadNvData

        }

        /// <summary>
        /// Compares by reference identity; a null reference or a missing instance ref counts as no
        /// match rather than throwing.
        /// </summary>
        private static bool Matches(IAutosarVariableRef r, IPortPrototype port, IVariableDataPrototype de)
        {
            if (r == null || r.AutosarVariableIref.Value == null)
            {
                return false;
            }

            return r.AutosarVariableIref.Value.PortPrototypeRef.Value == port && r.AutosarVariableIref.Value.TargetDataPrototypeRef.Value == de;


        }

        /// <summary>
        /// The owner argument is not used: the root is the descriptor's Owner, and the cast below
        /// throws if that Owner is not an ISwComponentType.
        /// </summary>
        protected override void CreateTree(IBaseElement owner)
        {
            ReferrableTreeElementViewModel root = new ReferrableTreeElementViewModel(this.element.Owner);
            this.FilteredTreeViewModel.Elements.Add(root);

            foreach (IPortPrototype port in ((ISwComponentType)element.Owner).Ports)
            {
                
                // Ports without an NV data interface, or whose interface has no NvDatas, add no
                // node, so every port node has at least one child.
                CreatePortNode(port, root);
            }

        }

        internal void ApplyData()
        {
            // Relies on CreateTree having added exactly this root as the first element; First()
            // throws if the tree is empty.
            var root = (ReferrableTreeElementViewModel)FilteredTreeViewModel.Elements.First();
            foreach (ReferrableTreeElementViewModel port in root.Children)
            {
                foreach (ReferrableTreeElementViewModel de in port.Children)
                {
                    // Only an explicit true counts as checked. The existence check stops a pair
                    // that is already mapped from getting a second mapping.
                    if (de.IsSelected == true && !MappingExistsFor((IPortPrototype)port.Element, (IVariableDataPrototype)de.Element))
                    {
                        AddMappingFor((IPortPrototype)port.Element, (IVariableDataPrototype)de.Element);
                    }
                }
            }
            // ToArray takes a snapshot because r.Delete() below removes items from the collection
            // while the loop runs. Example: a P-port with elements A and B, where A was mapped and
            // the user swaps the check to B. The step above adds a ReadNvData mapping for B. Here
            // A's ReadNvData reference is found unchecked and deleted, and its mapping is then
            // removed if GetAllWrittenReadNvData is empty.
            foreach (var r in this.element.NvBlockDataMappings.ToArray())
            {
                if (r.ReadNvData.Value != null)
                {
                    ClearUnusedOrInvalidRole(root, r.ReadNvData.Value, NvDataMappingRole.ReadNvData);
                }
                if (r.WrittenNvData.Value != null)
                {
                    ClearUnusedOrInvalidRole(root, r.WrittenNvData.Value, NvDataMappingRole.WrittenNvData);
                }
                if (r.WrittenReadNvData.Value != null)
                {
                    ClearUnusedOrInvalidRole(root, r.WrittenReadNvData.Value, NvDataMappingRole.WrittenReadNvData);
                }

                // Runs after the role references are pruned, so a mapping that lost its references
                // in this pass can be removed in the same pass.
                if (r.GetAllWrittenReadNvData().Count == 0)
                {
                    r.Delete();
                }

            }
        }

        /// <summary>
        /// Returns true after deleting an invalid reference. For a valid one it clears the
        /// implementation-datatype and local-variable references, so only the port/data instance
        /// ref remains.
        /// </summary>
        internal static bool ClearInvalid(IAutosarVariableRef v, NvDataMappingRole role)
        {
            if (IsInvalid(v, role))
            {
               v.Delete();
                return true;
            }
            v.AutosarVariableInImplDatatype.Clear();
            v.LocalVariableRef.Clear();
            return false;
        }

        internal static bool IsInvalid(IAutosarVariableRef v, NvDataMappingRole role)
        {


            // An instance ref with a missing port or a missing target cannot be matched against
            // the tree, so it is treated as invalid.
            if (v.AutosarVariableIref.Value == null)
            {
                return true;
            }
            if (v.AutosarVariableIref.Value.PortPrototypeRef.Value == null || v.AutosarVariableIref.Value.TargetDataPrototypeRef.Value == null)
            {
                return true;
            }


            IPortPrototype p = v.AutosarVariableIref.Value.PortPrototypeRef.Value;
            // The role must match the port kind that AddMappingFor uses for it; a reference in the
            // wrong slot, such as an R-port under ReadNvData, is invalid.
            switch (role)
            {
                case NvDataMappingRole.ReadNvData:
                    if (!(p is IPPortPrototype))
                    {
                        return true;
                    }
                    break;
                case NvDataMappingRole.WrittenNvData:
                    if (!(p is IRPortPrototype))
                    {
                        return true;
                    }
                    break;
                case NvDataMappingRole.WrittenReadNvData:
                    if (!(p is IPRPortPrototype))
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Keeps a reference only if it is valid and its port/data pair is still checked in the
        /// tree. The match ignores the role, because each port node holds just one port and
        /// IsInvalid has already checked the role against the port kind.
        /// </summary>
        private static void ClearUnusedOrInvalidRole(ReferrableTreeElementViewModel root, IAutosarVariableRef v, NvDataMappingRole role)
        {
            if (ClearInvalid(v, role))
            {
                v.Delete();
                return;
            }
            IPortPrototype port = v.AutosarVariableIref.Value.PortPrototypeRef.Value;
            IDataPrototype d = v.AutosarVariableIref.Value.TargetDataPrototypeRef.Value;
            bool found = false;
            foreach (ReferrableTreeElementViewModel p in root.Children)
            {
                // Ends the outer loop as soon as the inner loop has found a match.
                if (found)
                {
                    break;
                }
                foreach (ReferrableTreeElementViewModel de in p.Children)
                {
                    IPortPrototype portFound = (IPortPrototype)p.Element;
                    IDataPrototype dFound = (IDataPrototype)de.Element;

                    if (de.IsSelected == true && portFound == port && dFound == d)
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                v.Delete();
            }

        }

        /// <summary>
        /// Creates one mapping per pair and fills only the slot for the port's kind. Any port that
        /// is neither a P-port nor an R-port is cast to a PR-port, and that cast throws for any
        /// other kind.
        /// </summary>
        private void AddMappingFor(IPortPrototype port, IVariableDataPrototype de)
        {
            var mapping = this.element.NvBlockDataMappings.AddNew();

            if (port is IPPortPrototype pPort)
            {
                var v = mapping.ReadNvData.SetNew().AutosarVariableIref.SetNew();
                v.PortPrototypeRef.Set(pPort);
                v.TargetDataPrototypeRef.Set(de);
            }
            else if (port is IRPortPrototype rPort)
            {
                var v = mapping.WrittenNvData.SetNew().AutosarVariableIref.SetNew();
                v.PortPrototypeRef.Set(rPort);
                v.TargetDataPrototypeRef.Set(de);
            }
            else
            {
                var prPort = (IPRPortPrototype)port;
                var v = mapping.WrittenReadNvData.SetNew().AutosarVariableIref.SetNew();
                v.PortPrototypeRef.Set(prPort);
                v.TargetDataPrototypeRef.Set(de);
            }
        }

        private void CreatePortNode(IPortPrototype port, ReferrableTreeElementViewModel root)
        {
            if (port.GetInterface() is INvDataInterface ifac && ifac.NvDatas.Count > 0)
            {
                ReferrableTreeElementViewModel p = new ReferrableTreeElementViewModel(port);
                // Collects nodes that must be checked because a mapping already exists for them.
                List<ITreeElementViewModel> requiredToBeChecked = new List<ITreeElementViewModel>();

                foreach (IVariableDataPrototype de in ifac.NvDatas)
                {
                    ReferrableTreeElementViewModel dePrim = new ReferrableTreeElementViewModel(de);
                    p.Children.Add(dePrim);
                    dePrim.Owner = p;
                    if (MappingExistsFor(port, de))
                    {
                        dePrim.IsSelected = true;
                        requiredToBeChecked.Add(dePrim);
                    }
                }

                root.Children.Add(p);
                p.Owner = root;
                // SelectionChanged runs only after the port node is added to root and its Owner is
                // set, so each call runs with the whole owner chain in place.
                foreach (ITreeElementViewModel item in requiredToBeChecked)
                {
                    item.SelectionChanged(true);
                }
            }
        }

        /// <summary>
        /// Searches only the slot that matches the port's kind, the same slot AddMappingFor fills,
        /// so a pair is found only if it sits under the expected role.
        /// </summary>
        private bool MappingExistsFor(IPortPrototype port, IVariableDataPrototype vdp)
        {
            foreach (var mapping in this.element.NvBlockDataMappings)
            {
                if (port is IPPortPrototype pPort
                    && Matches(mapping.ReadNvData.Value, pPort, vdp))
                {
                    return true;

                }
                if (port is IRPortPrototype rPort
                    && Matches(mapping.WrittenNvData.Value, rPort, vdp))
                {
                    return true;

                }
                if (port is IPRPortPrototype prPort
                    && Matches(mapping.WrittenReadNvData.Value, prPort, vdp))
                {
                    return true;

                }
            }

            return false;

        }
    }
}
