/*
 * Drives two grids of a runnable's editor: its external triggering points, each pairing a provided
 * port with a trigger, and the RTE events that start this runnable. The points grid wraps
 * Element.ExternalTriggeringPoints; its add handler opens a multi-select port/trigger dialog that
 * shows the existing pairs as already checked. It then creates points for newly checked pairs and
 * deletes points for unchecked ones. The events grid lists those events of the owning internal
 * behaviour whose StartOnEventRef targets this runnable. Adding or deleting in that grid only sets
 * or clears that reference and never creates or removes events. Both grids and both commands are
 * built on first access and cached, and each grid subscribes to its source collection's
 * CollectionChanged at that point.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;


namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    public partial class RunnableViewModel : NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {
        /// <summary>
        /// Generate a name for the selected ExternalTriggeringPoints in the grid
        /// </summary>
        public RelayCommand GenerateExternalTriggeringPointNamesCommand
        {
            get
            {
                // Built once and cached; CanExecute enables the command only while at least one
                // row is selected.
                if (generateExternalTriggeringPointNamesCommand == null)
                {
                    generateExternalTriggeringPointNamesCommand = new RelayCommand(GenerateExternalTriggeringPointAccessNames,
                                                                       o => ExternalTriggeringPoints.SelectedElements.Count >= 1);
                }
                return generateExternalTriggeringPointNamesCommand;
            }
        }

        /// <summary>
        /// Generate a name for the selected ExternalTriggeringPoints in the grid
        /// </summary>
        private void GenerateExternalTriggeringPointAccessNames(object obj)
        {
            foreach (ExternalTriggeringPointWrap externalTriggeringPointWrap in externalTriggeringPoints.SelectedElements)
            {
                // Rows whose wrap carries no element are skipped rather than failing.
                if (externalTriggeringPointWrap.Element != null)
                    externalTriggeringPointWrap.Element.TrySetGeneratedShortName();
            }

            // The grid is refreshed so that the new short names appear in the rows.
            ExternalTriggeringPoints.Refresh();
        }


        public GridCollectionViewModel<IExternalTriggeringPoint, ExternalTriggeringPointWrap> ExternalTriggeringPoints
        {
            get
            {
                if (externalTriggeringPoints == null)
                {
                    // AddExternalTriggeringPoint becomes the grid's add handler, and the
                    // subscription on the next line keeps the grid in step with additions and
                    // deletions made directly on the model collection.
                    externalTriggeringPoints = new GridCollectionViewModel<IExternalTriggeringPoint, ExternalTriggeringPointWrap>(Element.ExternalTriggeringPoints, AddExternalTriggeringPoint, this);
                    Element.ExternalTriggeringPoints.CollectionChanged += externalTriggeringPoints.OnCollectionChanged;
                }
                return externalTriggeringPoints;
            }
        }

        private IExternalTriggeringPoint AddExternalTriggeringPoint()
        {
            IExternalTriggeringPoint elementTriggerPoint = null;

            // The pairs already in use are handed to the dialog as the current selection, so
            // unchecking one shows up later as a removal.
            var adaptedList = ExtractPortElementAssociation(Element.ExternalTriggeringPoints.ToList());

            // The predicate makes only triggers selectable, and the type list gives the levels of
            // the tree the dialog builds.
            InterfaceSelectionDialog dialog = new InterfaceSelectionDialog(SoftwareSystems.Properties.Resources.PortElements,
                x => x is ITrigger,
                adaptedList,
                typeof(ITrigger), typeof(IPortInterface), typeof(IAbstractProvidedPortPrototype), typeof(IAtomicSwComponentType));
            dialog.FilteredTreeViewModel.SelectionMode = SelectionMode.MultiSelection;
            dialog.ShowPropertyView = false;
            dialog.FilteredTreeViewModel.IsExpanded = true;
            // The tree is rooted two owners above the runnable. The owner of its internal
            // behaviour is the same root used for the other selections in this file.
            if (DialogManager.ShowSelectionDialog(dialog, new SelectionDialogConfiguration {RootElement = Element.Owner.Owner }))
            {
                foreach (var portElement in dialog.GetSelectedElementsWithPortAssosiation())
                {
                    var trigger = portElement.Element as ITrigger;
                    // Selected entries that are not triggers are ignored.
                    if (trigger != null)
                    {
                        // A pair that already has a point is skipped, so confirming the dialog
                        // again with the same selection adds nothing.
                        if (!CheckExternalTriggeringPointAlreadyExists(portElement))
                        {
                            elementTriggerPoint = Element.ExternalTriggeringPoints.AddNew();
                            var triggerIRef = elementTriggerPoint.TriggerIref.SetNew();
                            // The port is cast through object to the context-port reference type
                            // the instance ref expects.
                            triggerIRef.ContextPPortRef.Set((DomainModel.AUTOSAR.SWComponentTemplate.Components.PTriggerInAtomicSwcTypeInstanceRefSubtypes.IContextPPortRef)(object)portElement.Port);
                            triggerIRef.TargetTriggerRef.Set(trigger);
                            // The short name is generated only after both references are filled
                            // in.
                            elementTriggerPoint.TrySetGeneratedShortName();
                        }
                    }
                }
                // Removals are applied after all additions and delete every point that matches an
                // unchecked pair.
                foreach (var portElement in dialog.GetRemovedElementsWithPortAssosiation())
                {
                    RemoveExistingExternalTriggeringPoint(portElement);
                }
            }
            // The return value is only the last point created, or null when the dialog was
            // cancelled or nothing new was added. Earlier points were already added straight to
            // the model.
            return elementTriggerPoint;
        }

        private void RemoveExistingExternalTriggeringPoint(PortElementAssociation portElementAssociation)
        {
            // Iterates a copy, because deleting a point changes the collection being walked.
            foreach (IExternalTriggeringPoint externalTriggeringPoint in Element.ExternalTriggeringPoints.ToList())
            {
                if (externalTriggeringPoint.TriggerIref.Value != null)
                {
                    IPPortPrototype port = externalTriggeringPoint.TriggerIref.Value.ContextPPortRef.Value;
                    ITrigger trigger = externalTriggeringPoint.TriggerIref.Value.TargetTriggerRef.Value;
                    if (port != null && trigger != null)
                    {
                        // Pairs are compared by SdId, not by reference. Every matching point is
                        // deleted, so duplicates go too.
                        if (port.SdId == portElementAssociation.Port.SdId && trigger.SdId == portElementAssociation.Element.SdId)
                            externalTriggeringPoint.DeleteForComfortableAccess();
                    }
                }
            }
        }

        private bool CheckExternalTriggeringPointAlreadyExists(PortElementAssociation portElementAssociation)
        {
            foreach (IExternalTriggeringPoint externalTriggeringPoint in Element.ExternalTriggeringPoints)
            {
                if (externalTriggeringPoint.TriggerIref.Value != null)
                {
                    IPPortPrototype port = externalTriggeringPoint.TriggerIref.Value.ContextPPortRef.Value;
                    ITrigger trigger = externalTriggeringPoint.TriggerIref.Value.TargetTriggerRef.Value;
                    if (port != null && trigger != null)
                    {
                        // Uses the same SdId rule as removal and stops at the first match.
                        if (port.SdId == portElementAssociation.Port.SdId && trigger.SdId == portElementAssociation.Element.SdId)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Points whose instance ref, port or trigger is unset are left out, so they never appear
        /// checked in the dialog. For example, three points, one lacking a trigger, yield two
        /// associations.
        /// </summary>
        private List<PortElementAssociation> ExtractPortElementAssociation(List<IExternalTriggeringPoint> elements)
        {
            var result = new List<PortElementAssociation>(elements.Count);
            foreach (var element in elements)
            {
                if (element.TriggerIref.Value != null)
                {
                    IPPortPrototype port = element.TriggerIref.Value.ContextPPortRef.Value;
                    ITrigger trigger = element.TriggerIref.Value.TargetTriggerRef.Value;
                    if (port != null && trigger != null)
                        result.Add(new PortElementAssociation(port, trigger));
                }
            }
            return result;
        }


        public GridCollectionViewModel<IRTEEvent, RteEventsWrap> TriggeringEvents
        {
            get
            {
                if (triggeringEvents == null)
                {
                    // Events whose reference names this runnable but has no resolved target are
                    // hidden. ForceRefreshAfterDeletion is needed because a delete only clears the
                    // reference, the event stays in Events, and no CollectionChanged fires to
                    // update the grid.
                    triggeringEvents = new GridCollectionViewModel<IRTEEvent, RteEventsWrap>(((ISwcInternalBehavior)Element.Owner).Events.Where(x => x.StartOnEventRef.Value == Element && x.StartOnEventRef.AUTOSARReference.Target != null),
                        DeleteTrigger, DeleteTriggers, AddTrigger, this) { ForceRefreshAfterDeletion = true };
                    ((ISwcInternalBehavior)Element.Owner).Events.CollectionChanged += triggeringEvents.OnCollectionChanged;
                }

                return triggeringEvents;
            }
        }

        private bool DeleteTrigger(IRTEEvent rteEvent)
        {
            // The event is found by SdId among those pointing at this runnable. Only that event's
            // reference is cleared, and false is returned if none matches.
            foreach (var rtEvent in ((ISwcInternalBehavior)Element.Owner).Events)
            {
                if ((rtEvent.StartOnEventRef.Value == Element) && (rtEvent.SdId == rteEvent.SdId))
                {
                    rtEvent.StartOnEventRef.Clear();
                    return true;
                }
            }
            return false;
        }

        private bool DeleteTriggers(IEnumerable<IRTEEvent> rteEvents)
        {
            // The non-short-circuit & makes every event get processed even after one fails. The
            // result is true only if all succeeded, and an empty input gives true.
            return rteEvents.Aggregate(true, (current, rteEvent) => current & DeleteTrigger(rteEvent));
        }

        private IRTEEvent AddTrigger()
        {
            TriggerSelectionDialog dialog = new TriggerSelectionDialog(Resources.RteEventsCaption, Element);
            // The dialog is rooted at the internal behaviour that owns the runnable.
            if (DialogManager.ShowSelectionDialog(dialog, new SelectionDialogConfiguration { RootElement = Element.Owner}))
            {
                var selectedElements = dialog.GetSelectedElements();
                foreach (var selEle in selectedElements)
                {
                    selEle.StartOnEventRef.Set(Element);
                    // Subscribing to the reference's PropertyChanged lets later changes to it
                    // refresh the grid.
                    selEle.StartOnEventRef.PropertyChanged += triggeringEvents.OnCollectionChanged;
                }


                // After assignment, any event still pointing here but not in the new selection is
                // detached and unsubscribed, so the dialog result replaces the previous set.
                var element = ((ISwcInternalBehavior)Element.Owner).Events.Where(x => x.StartOnEventRef.Value == Element);
                foreach (var item in element)
                {
                    if (selectedElements.Any(x => x.SdId == item.SdId) == false)
                    {
                        item.StartOnEventRef.Clear();
                        item.StartOnEventRef.PropertyChanged -= triggeringEvents.OnCollectionChanged;
                    }
                }
            }
            // The grid is refreshed even when the dialog is cancelled.
            triggeringEvents.Refresh();
            // Null is returned because the chosen events are already linked through their
            // references, so the grid has no new element to add.
            return null;
        }

        /// <summary>
        /// Handles properties for the selected exclusive area
        /// </summary>
        public RelayCommand PropertiesExclusiveAreaCommand
        {
            get
            {
                if (propertiesExclusiveAreasCommand == null)
                {
                    // Enabled only while the selected exclusive area row exists and holds an
                    // element.
                    propertiesExclusiveAreasCommand = new RelayCommand(PropertiesExclusiveArea,
                                                                       o => SelectedExclusiveArea?.Element != null);
                }
                return propertiesExclusiveAreasCommand;
            }
        }

    }
}
