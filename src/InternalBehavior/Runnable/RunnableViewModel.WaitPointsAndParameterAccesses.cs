/*
 * Backs the runnable dialog's argument, wait point and parameter access grids. The wait point and
 * parameter access grid models are built on first property read over the element's collections and
 * subscribe to their CollectionChanged events, so changes to the model show up in the grids.
 * Adding a parameter access opens a multi-select dialog that starts from associations extracted
 * from the existing accesses. When the dialog is confirmed, newly chosen parameters become
 * accesses, referenced either through a port or locally, and deselected ones are passed to
 * RemoveExistingParameterAccess. Name generation works on the selected rows and then refreshes the
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.AutosarParameterRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.ParameterInAtomicSWCTypeInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    public partial class RunnableViewModel : NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {
        #region Arguments
        /// <summary>
        /// Moving down is allowed only with exactly one selected row that is not the last entry of
        /// Element.Arguments; for example, with three arguments and the third selected this returns
        /// false. A selected item that is not an IElementWrapperBase wrapper passes the check.
        /// </summary>
        private bool CanArgumentDown(object o)
        {
            if (Arguments.SelectedElements.Count > 1 || Arguments.SelectedElement == null)
                return false;
            var wrapper = Arguments.SelectedElement as IElementWrapperBase<IRunnableEntityArgument>;
            if (wrapper != null && wrapper.Element == Element.Arguments.LastOrDefault())
                return false;
            return true;
        }

        /// <summary>
        /// Returns null when TryAddNew reports failure, so callers must cope with no argument being
        /// created.
        /// </summary>
        private IRunnableEntityArgument AddNewArgument()
        {
            IRunnableEntityArgument newArgument;
            if (Element.Arguments.TryAddNew(out newArgument))
            {
                return newArgument;
            }
            return null;
        }
        #endregion Arguments
        #region WaitPoint
        public GridCollectionViewModel<IWaitPoint, WaitPointWrap> WaitPoint
        {
            get
            {
                if (waitPoint == null)
                {
                    // The factory passed to the grid returns null instead of throwing when
                    // TryAddNew fails.
                    waitPoint = new GridCollectionViewModel<IWaitPoint, WaitPointWrap>(Element.WaitPoints, () =>
                    {
                        IWaitPoint newWaitPoint;
                        return Element.WaitPoints.TryAddNew(out newWaitPoint) ? newWaitPoint : null;
                    }, this);
                    // The null check above means this subscription is made only once per view
                    // model instance.
                    this.Element.WaitPoints.CollectionChanged += waitPoint.OnCollectionChanged;
                }
                return waitPoint;
            }
        }
        #endregion waitPoint
        #region ParameterAccess
        public RelayCommand GenerateParameterAccessNamesCommand
        {
            get
            {
                if (generateParameterAccessNamesCommand == null)
                {
                    // The command is enabled as soon as at least one parameter access row is
                    // selected.
                    generateParameterAccessNamesCommand = new RelayCommand(GenerateParameterAccessNames, o => ParameterAccess.SelectedElements.Count >= 1);
                }

                return generateParameterAccessNamesCommand;
            }
        }

        private void GenerateParameterAccessNames(object obj)
        {
            // Reads the backing field, so ParameterAccess must already have been read to create
            // it; each selected item is cast to ParameterAccessWrapper, and rows without an
            // element are skipped.
            foreach (ParameterAccessWrapper wrapper in parameterAccess.SelectedElements)
            {
                if (wrapper.Element != null)
                {
                    ParameterAccessExtension.TrySetGeneratedShortName(wrapper.Element);
                }
            }

            // Refreshes the grid so the regenerated short names become visible.
            ParameterAccess.Refresh();
        }

        public GridCollectionViewModel<IParameterAccess, ParameterAccessWrapper> ParameterAccess
        {
            get
            {
                if (parameterAccess == null)
                {
                    parameterAccess = new GridCollectionViewModel<IParameterAccess, ParameterAccessWrapper>(Element.ParameterAccesss, AddParameterAccess, this);
                    this.Element.ParameterAccesss.CollectionChanged += parameterAccess.OnCollectionChanged;
                }
                return parameterAccess;
            }
        }
        /// <summary>
        /// Returns only the last access created in this call, or null if the dialog is cancelled or
        /// nothing new is added; removals are still applied in that case.
        /// </summary>
        private IParameterAccess AddParameterAccess()
        {
            IParameterAccess newParameterAccess = null;
            // Turns the current accesses into port/element pairs so the dialog starts from what
            // the runnable already accesses.
            var portElementAssosiations = ExtractPortElementAssociation(Element.ParameterAccesss.ToList());
            var dialog = new ParameterAccessSelectionDialog(Properties.Resources.PortElements, Element, x => x is IParameterDataPrototype, portElementAssosiations, null,
                new Type[] { typeof(IParameterDataPrototype), typeof(IPortInterface), typeof(IRPortPrototype), typeof(IAtomicSwComponentType) })
            {
                FilteredTreeViewModel =
                {
                    SelectionMode = SelectionMode.Multi
                },
                ShowPropertyView = false
            };
            dialog.FilteredTreeViewModel.IsExpanded = true;
            // The selection tree is rooted at the owner of the runnable's owner.
            if (DialogManager.ShowSelectionDialog(dialog, new SelectionDialogConfiguration { RootElement = Element.Owner.Owner }))
            {
                foreach (var portElementAssociation in dialog.GetSelectedElementsWithPortAssosiation())
                {
                    var element = portElementAssociation.Element as IParameterDataPrototype;
                    // Non-parameter selections and pairs that already have an access are skipped,
                    // so keeping an existing selection creates no duplicate.
                    if (element != null && !CheckParameterAccessAlreadyExists(portElementAssociation))
                    {
                        newParameterAccess = Element.ParameterAccesss.AddNew();
                        var accessedParam = newParameterAccess.AccessedParameter.SetNew();
                        // A port on the association yields an instance reference through that
                        // port; without a port the parameter is referenced locally.
                        if (portElementAssociation.Port != null)
                        {
                            var paramIref = accessedParam.AutosarParameterIref.SetNew();
                            // The port is cast through object to reach the reference type Set
                            // expects.
                            paramIref.PortPrototypeRef.Set((IPortPrototypeRef)(object)portElementAssociation.Port, null, null);
                            paramIref.TargetDataPrototypeRef.Set((ITargetDataPrototypeRef)element, null, null);
                        }
                        else
                        {
                            accessedParam.LocalParameterRef.Set((ILocalParameterRef)element, null, null);
                        }
                        ParameterAccessExtension.TrySetGeneratedShortName(newParameterAccess);
                    }
                }

                // Removals run only after all additions, and only for associations the dialog
                // reports as removed.
                foreach (var portElementAssociation in dialog.GetRemovedElementsWithPortAssosiation())
                {
                    RemoveExistingParameterAccess(portElementAssociation);
                }
            }

             return newParameterAccess;
        }

        /// <summary>
        /// An instance reference contributes a pair only when its target is set; it is never
        /// treated as a local reference, even if its target is empty. Local references give pairs
        /// with a null port. Accesses without an accessed parameter contribute nothing.
        /// </summary>
        private static List<PortElementAssociation> ExtractPortElementAssociation(
            List<IParameterAccess> elements)
        {
            var result = new List<PortElementAssociation>();
            foreach (var parameter in elements)
            {
                if (parameter.AccessedParameter.Value != null)
                {
                    if (parameter.AccessedParameter.Value.AutosarParameterIref.Value != null)
                    {
                        if (parameter.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef
                                .Value != null)
                        {
                            result.Add(new PortElementAssociation(parameter
                                .AccessedParameter.Value.AutosarParameterIref.Value.PortPrototypeRef.Value,
                                parameter.AccessedParameter.Value.AutosarParameterIref.Value
                                    .TargetDataPrototypeRef.Value));
                        }
                    }
                    else if (parameter.AccessedParameter.Value.LocalParameterRef.Value != null)
                    {
                        result.Add(new PortElementAssociation(null,
                            parameter.AccessedParameter.Value.LocalParameterRef.Value));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// An instance reference matches only when both element and port are the same objects; if
        /// it does not match, the loop moves on without looking at that item's local reference.
        /// </summary>
        private bool CheckParameterAccessAlreadyExists(PortElementAssociation portElementAssociation)
        {
            foreach (var item in Element.ParameterAccesss)
            {
                if (item.AccessedParameter.Value != null)
                {
                    var paramIref = item.AccessedParameter.Value.AutosarParameterIref.Value;
                    if (paramIref != null)
                    {
                        if (portElementAssociation.Element != paramIref.TargetDataPrototypeRef.Value ||
                            portElementAssociation.Port != paramIref.PortPrototypeRef.Value)
                        {
                            continue;
                        }

                        return true;
                    }

                    // Reached only when the item has no instance reference; local references match
                    // by SdId alone, ignoring the association's port, so a pair with port P and
                    // element E counts as existing if some access locally references an element
                    // with E's SdId.
                    if (item.AccessedParameter.Value.LocalParameterRef.Value != null
                        && item.AccessedParameter.Value.LocalParameterRef.Value.SdId == portElementAssociation.Element.SdId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion ParameterAccess
    }
}
