/*
 * This partial RunnableViewModel edits a runnable's mode switch points through a grid view model
 * that is created on first use, plus a command that regenerates short names for the selected rows.
 * Adding goes through a multi-select selection dialog, which receives the port and mode group
 * pairs the runnable already has. Each selected pair that no existing point already holds by port
 * and target SdId becomes a new mode switch point, and each pair the dialog reports as removed is
 * deleted. A separate helper removes parameter accesses that match a port and element pair, either
 * through an instance reference or through a local parameter.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PModeGroupInAtomicSwcInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.ParameterInAtomicSWCTypeInstanceRefSubtypes;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    /// <summary>
    /// ViewModel for the <see cref="RunnableView"/>.
    /// </summary>
    public partial class RunnableViewModel : NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {
        /// <summary>
        /// Removes every parameter access whose accessed parameter matches the association. With an
        /// instance reference and a port in the association, both the port SdId and the target data
        /// prototype SdId must match. With no port in the association, the target SdId alone
        /// decides. The local parameter branch is reached only when the instance reference is
        /// empty, and it compares the local parameter's SdId with the element's SdId.
        /// </summary>
        private void RemoveExistingParameterAccess(PortElementAssociation portElementAssociation)
        {
            // The loop runs over a copied list so that calling TryRemove inside it does not change
            // the sequence being enumerated.
            var parameterAccessListToRemove = Element.ParameterAccesss.ToList();
            foreach (var parameterAccess in parameterAccessListToRemove)
            {
                if (parameterAccess.AccessedParameter.Value != null)
                {
                    if (parameterAccess.AccessedParameter.Value.AutosarParameterIref.Value != null)
                    {
                        if (parameterAccess.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value != null)
                        {
                            // client port is not null and if prop with same port and dpi and sender component found remove parameter
                            if (portElementAssociation.Port != null)
                            {
                                // An access whose port reference is empty is kept here even when
                                // its target matches, because the port test fails first. For
                                // example, port SdId 7 and target SdId 12 match only an access
                                // that references port 7 and target 12.
                                if (parameterAccess.AccessedParameter.Value.AutosarParameterIref.Value.PortPrototypeRef.Value != null
                                    &&
                                    parameterAccess.AccessedParameter.Value.AutosarParameterIref.Value.PortPrototypeRef.Value.SdId == portElementAssociation.Port.SdId
                                    &&
                                    parameterAccess.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value.SdId == portElementAssociation.Element.SdId)
                                {
                                    Element.ParameterAccesss.TryRemove(parameterAccess);
                                }
                            }

                            // client port is null and if only dpi is matched remove parameter
                            else
                            {
                                // No port was given, so any instance reference pointing at the
                                // same data prototype is removed, whichever port it goes through.
                                if (parameterAccess.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value.SdId == portElementAssociation.Element.SdId)
                                {
                                    Element.ParameterAccesss.TryRemove(parameterAccess);
                                }
                            }
                        }
                    }

                    // no instance ref, compare the local parameter
                    else if (parameterAccess.AccessedParameter.Value.LocalParameterRef.Value != null)
                    {
                        if (parameterAccess.AccessedParameter.Value.LocalParameterRef.Value.SdId == portElementAssociation.Element.SdId)
                        {
                            Element.ParameterAccesss.TryRemove(parameterAccess);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Gets the command for generating names for mode switch points.<see cref="RelayCommand"/>.
        /// </summary>
        public RelayCommand GenerateModeSwitchPointNamesCommand
        {
            get
            {
                if (generateModeSwitchPointNamesCommand == null)
                {
                    // The command is created once and then cached. It can execute only while at
                    // least one mode switch point row is selected.
                    generateModeSwitchPointNamesCommand = new RelayCommand(
                            GenerateModeSwitchPointAccessNames, o => ModeSwitchPoints.SelectedElements.Count >= 1
                    );
                }

                return generateModeSwitchPointNamesCommand;
            }
        }

        private void GenerateModeSwitchPointAccessNames(object obj)
        {
            foreach (ModeSwitchPointWrap element in ModeSwitchPoints.SelectedElements)
            {
                if (element.Element != null)
                {
                    // Selected rows whose wrapper holds no element are skipped.
                    element.Element.TrySetGeneratedShortName();
                }
            }

            // The grid is refreshed so the regenerated names appear in it.
            ModeSwitchPoints.Refresh();
        }

        /// <summary>
        /// Gets the view model for the mode switch points grid.
        /// </summary>
        public GridCollectionViewModel<IModeSwitchPoint, ModeSwitchPointWrap> ModeSwitchPoints
        {
            get
            {
                if (modeSwitchPoints == null)
                {
                    // Created on first access with AddModeSwitchPoint as the add callback.
                    // Subscribing to CollectionChanged keeps the grid in step with changes made to
                    // the model collection by other code.
                    modeSwitchPoints = new GridCollectionViewModel<IModeSwitchPoint, ModeSwitchPointWrap>(Element.ModeSwitchPoints, AddModeSwitchPoint, this);
                    Element.ModeSwitchPoints.CollectionChanged += modeSwitchPoints.OnCollectionChanged;
                }

                return modeSwitchPoints;
            }
        }

        /// <summary>
        /// Collects the port and mode group pair of each mode switch point. Points that lack the
        /// instance reference, its port or its target mode group are left out of the list.
        /// </summary>
        private static List<PortElementAssociation> ExtractPortElementAssociation(List<IModeSwitchPoint> elements)
        {
            var portElementAssociationList = new List<PortElementAssociation>();
            foreach (var modeswitchPoint in elements)
            {
                if (modeswitchPoint.ModeGroupIref.Value != null &&
                    modeswitchPoint.ModeGroupIref.Value.ContextPPortRef.Value != null &&
                    modeswitchPoint.ModeGroupIref.Value.TargetModeGroupRef.Value != null)
                {
                    portElementAssociationList.Add(new PortElementAssociation(modeswitchPoint.ModeGroupIref.Value.ContextPPortRef.ValueAs<IPortPrototype>(), modeswitchPoint.ModeGroupIref.Value.TargetModeGroupRef.Value));
                }
            }

            return portElementAssociationList;
        }

        private IModeSwitchPoint AddModeSwitchPoint()
        {
            IModeSwitchPoint result = null;

            var existingElements = ExtractPortElementAssociation(Element.ModeSwitchPoints.ToList());
            // The predicate allows only mode declaration group prototypes to be selected. The
            // pairs that already exist are passed in as the existing elements.
            var dialog = new InterfaceSelectionDialog(Resources.PortElements, mode => mode is IModeDeclarationGroupPrototype, existingElements, typeof(IModeDeclarationGroupPrototype), typeof(IPortInterface), typeof(IAbstractProvidedPortPrototype), typeof(IAtomicSwComponentType));
            dialog.FilteredTreeViewModel.SelectionMode = SelectionMode.Multiple;
            dialog.ShowPropertyView = false;

            // expand the whole tree
            dialog.FilteredTreeViewModel.IsExpanded = true;

            // The dialog's root is the owner of the runnable's owner. If the dialog is not
            // confirmed, nothing is added or removed, but the grid is still refreshed and null is
            // returned.
            if (DialogManager.ShowSelectionDialog(dialog, new SelectionDialogConfiguration() { 

                RootElement = this.Element.Owner.Owner }))
            {
                foreach (var element in dialog.GetSelectedElementsWithPortAssosiation())
                {
                    // A pair is added only when its element is a mode group prototype and no
                    // existing point already uses the same port and mode group SdIds. Selecting a
                    // pair that already exists therefore creates no duplicate.
                    if (element.Element is IModeDeclarationGroupPrototype modeElement && !CheckModeSwitchPointAlreadyExists(element))
                    {
                        // When several pairs are added, all of them go into the collection, but
                        // result keeps only the last one, which is the value returned.
                        result = Element.ModeSwitchPoints.AddNew();

                        var modeRef = result.ModeGroupIref.SetNew();
                        modeRef.ContextPPortRef.Set((IContextPPortRef)element.Port);
                        modeRef.TargetModeGroupRef.Set(modeElement);
                        result.TrySetGeneratedShortName();
                    }
                }

                // Removals are handled after the additions, and they use the same SdId matching as
                // the duplicate check.
                foreach (var element in dialog.GetRemovedElementsWithPortAssosiation())
                {
                    RemoveExistingModeSwitchPoint(element);
                }
            }

            ModeSwitchPoints.Refresh();

            return result;
        }

        /// <summary>
        /// Returns true as soon as a complete point matches both the port SdId and the mode group
        /// SdId. Points with any missing reference never count as a match.
        /// </summary>
        private bool CheckModeSwitchPointAlreadyExists(PortElementAssociation portElementAssociation)
        {
            foreach (var item in Element.ModeSwitchPoints)
            {
                if (item.ModeGroupIref.Value != null && item.ModeGroupIref.Value.ContextPPortRef.Value != null &&
                    item.ModeGroupIref.Value.TargetModeGroupRef.Value != null &&
                    item.ModeGroupIref.Value.ContextPPortRef.Value.SdId == portElementAssociation.Port.SdId &&
                    item.ModeGroupIref.Value.TargetModeGroupRef.Value.SdId == portElementAssociation.Element.SdId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes every matching point, not just the first one, so duplicate entries for the same
        /// pair all go. It enumerates a copy because deleting changes the collection.
        /// </summary>
        private void RemoveExistingModeSwitchPoint(PortElementAssociation portElementAssociation)
        {
            foreach (var item in Element.ModeSwitchPoints.ToList())
            {
                if (item.ModeGroupIref.Value != null && item.ModeGroupIref.Value.ContextPPortRef.Value != null &&
                    item.ModeGroupIref.Value.TargetModeGroupRef.Value != null &&
                    item.ModeGroupIref.Value.ContextPPortRef.Value.SdId == portElementAssociation.Port.SdId &&
                    item.ModeGroupIref.Value.TargetModeGroupRef.Value.SdId == portElementAssociation.Element.SdId)
                {
                    item.DeleteForComfortableAccess();
                }
            }
        }
    }
}
