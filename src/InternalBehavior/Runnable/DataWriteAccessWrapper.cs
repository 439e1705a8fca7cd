/*
 * Shows one write-side row of a runnable's data-access grid, where a combo box picks Write, Send
 * or both, and keeps the runnable entity's DataWriteAccesss and DataSendPoints collections in line
 * with that pick. The constructor passes the first variable access to AddElement. AddElement sets
 * the combo box selection while PreventUpdateCausedByInternalAdd is raised, so the change handler
 * only records the new state and does not edit the model. Later selections reach
 * AccessOrDirectionOnPropertyChanged, which compares the previous SelectedWriteAccess with the new
 * value and adds or removes variable accesses. Removals ask the user first when an access still
 * has completed events, and Dispose detaches the handler.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using static torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess.AccessDirection;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using System.Linq;
using WriteAccessEnum = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess.AccessDirection.WriteAccess;

#endregion

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    public class DataWriteAccessWrapper : DataAccessWrapper
    {
        /// <summary>
        /// Built lazily by the AccessOrDirection getter and set back to null in Dispose, so any
        /// later read builds a fresh combo box.
        /// </summary>
        private ComboBoxCellViewModel accessOrDirection;

        public DataWriteAccessWrapper(IRunnableEntity runnableEntity, IVariableAccess element, WriteAccessEnum writeAccess)
            : base(runnableEntity)
        {
            // The element is added before UpdateVariableAccessRefs runs, so Elements and the combo
            // box selection are already filled when the refs are updated.
            AddElement(element, writeAccess);

            UpdateVariableAccessRefs();
        }

        [WrapperProperty(Header = "Access/Direction")]
        public override ComboBoxCellViewModel AccessOrDirection
        {
            get
            {
                if (accessOrDirection == null)
                {
                    // The options are the display values of WriteAccessDict, and the handler is
                    // subscribed only once, when the combo box is first created.
                    accessOrDirection = new ComboBoxCellViewModel(WriteAccessDict.Values);
                    accessOrDirection.PropertyChanged += AccessOrDirectionOnPropertyChanged;
                }

                return accessOrDirection;
            }
        }

        /// <summary>
        /// AddElement reads this to merge the kind of a newly added access into the row's state,
        /// and the change handler reads it as the previous state before replacing it.
        /// </summary>
        public WriteAccessEnum SelectedWriteAccess { get; set; }

        public void AddElement(IVariableAccess element, WriteAccessEnum writeAccess)
        {
            // While this flag is set, the SelectedItem assignments below only update
            // SelectedWriteAccess in the handler. For example, with the state Write and a Send
            // access added, the state becomes WriteSend, the combo box shows WriteSend, and the
            // handler stores WriteSend without adding a send point.
            PreventUpdateCausedByInternalAdd = true;

            switch (SelectedWriteAccess)
            {
                case WriteAccessEnum.Empty:
                    // For the first element, the selection comes straight from the argument, and
                    // the handler then copies it into SelectedWriteAccess through the flag path.
                    this.AccessOrDirection.SelectedItem = WriteAccessDict[writeAccess];
                    break;
                case WriteAccessEnum.Write:
                {
                    // Write plus Write stays Write and Write plus Send becomes WriteSend. Any
                    // other incoming kind, such as WriteSend, throws.
                    switch (writeAccess)
                    {
                        case WriteAccessEnum.Write:
                            break;
                        case WriteAccessEnum.Send:
                            SelectedWriteAccess = WriteAccessEnum.WriteSend;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(writeAccess));
                    }

                    this.AccessOrDirection.SelectedItem = WriteAccessDict[SelectedWriteAccess];
                    break;
                }
                case WriteAccessEnum.Send:
                    // This mirrors the Write case: Send plus Write becomes WriteSend, Send plus
                    // Send stays Send, and anything else throws.
                    switch (writeAccess)
                    {
                        case WriteAccessEnum.Write:
                            SelectedWriteAccess = WriteAccessEnum.WriteSend;
                            this.AccessOrDirection.SelectedItem = WriteAccessDict[SelectedWriteAccess];
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(writeAccess));
                        case WriteAccessEnum.Send:
                            this.AccessOrDirection.SelectedItem = WriteAccessDict[SelectedWriteAccess];
                            break;
                    }
                    break;
                case WriteAccessEnum.WriteSend:
                    // When the row already holds both kinds, the incoming kind is not checked and
                    // the selection is re-applied unchanged.
                    this.AccessOrDirection.SelectedItem = WriteAccessDict[SelectedWriteAccess];
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // From here on, selection changes count as user edits and change the runnable's
            // collections.
            PreventUpdateCausedByInternalAdd = false;

            // The element joins Elements even when its kind leaves the state unchanged, so one row
            // can gather several accesses.
            this.Elements.Add(element);
        }

        private void AccessOrDirectionOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Other property notifications and a null selection are ignored. Dispose sets the
            // selection to null, so this check also covers teardown.
            if (!Equals(propertyChangedEventArgs.PropertyName, "SelectedItem") || this.AccessOrDirection.SelectedItem == null)
                return;

            // The display string is mapped back to the enum through the reverse dictionary, so
            // both dictionaries must agree on every entry.
            var selectedWriteAccess = StringToWriteAccessDict[AccessOrDirection.SelectedItem.ToString()];

            if (PreventUpdateCausedByInternalAdd)
            {
                this.SelectedWriteAccess = selectedWriteAccess;
                return;
            }

            // This is a transition table from the stored state to the new choice. Write to Send
            // removes the matching write accesses and then adds a send point. Write to WriteSend
            // only adds a send point. WriteSend to Write only removes send points. From Empty
            // nothing changes, and choosing Empty from any other state throws.
            switch (SelectedWriteAccess)
            {
                case WriteAccessEnum.Write:
                    switch (selectedWriteAccess)
                    {
                        case WriteAccessEnum.Write:
                            break;
                        case WriteAccessEnum.Send:
                            RemoveVariableAccessFromDataWriteAccess();
                            AddNewVariableAccessToDataSendPoint();
                            break;
                        case WriteAccessEnum.WriteSend:
                            AddNewVariableAccessToDataSendPoint();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                case WriteAccessEnum.Send:
                    switch (selectedWriteAccess)
                    {
                        case WriteAccessEnum.Send:
                            break;
                        case WriteAccessEnum.Write:
                            RemoveVariableAccessFromDataSendPoint();
                            AddNewVariableAccessToDataWriteAccess();
                            break;
                        case WriteAccessEnum.WriteSend:
                            AddNewVariableAccessToDataWriteAccess();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                case WriteAccessEnum.WriteSend:
                    switch (selectedWriteAccess)
                    {
                        case WriteAccessEnum.WriteSend:
                            break;
                        case WriteAccessEnum.Write:
                            RemoveVariableAccessFromDataSendPoint();
                            break;
                        case WriteAccessEnum.Send:
                            RemoveVariableAccessFromDataWriteAccess();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                case WriteAccessEnum.Empty:
                    break;
            }

            // The new state is stored last so the next change compares against it. It is stored
            // even if the user declined some of the deletions.
            SelectedWriteAccess = selectedWriteAccess;
        }

        private void AddNewVariableAccessToDataWriteAccess()
        {
            // The work is done by the base class helper, which receives the runnable's
            // write-access collection as its target.
            AddNewVariableAccessTo(OwnerRunnableEntity.DataWriteAccesss);
        }

        private void RemoveVariableAccessFromDataWriteAccess()
        {
            // This picks the write accesses that point at the same port prototype and target data
            // prototype as this row. Entries with a missing accessed variable, instance ref or
            // port ref are skipped.
            var variableAccessList = OwnerRunnableEntity.DataWriteAccesss
                .Where(vA => vA.AccessedVariable.Value != null
                             && vA.AccessedVariable.Value.AutosarVariableIref.Value != null
                             && vA.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value != null
                             && PortPrototypeRef == vA.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value
                             && TargetDataPrototypeRef == vA.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value)
                .ToList();

            // Collect all events for all variable accesses with a starting event that will be deleted
            // If at least one event is collected the user will be asked if this event should be deleted
            var dataWriteCompletedEvents = new List<IDataWriteCompletedEvent>();
            // The loop runs over a copy because declined entries are removed from
            // variableAccessList inside it.
            foreach (var variableAccess in variableAccessList.ToList())
            {
                // Each access is checked against its own events, since the list is replaced on
                // every pass. If events exist and the user does not answer Yes, that access stays
                // in the runnable.
                dataWriteCompletedEvents = variableAccess.GetEventsForDataWriteAccess().ToList();
                if (dataWriteCompletedEvents.Count > 0)
                {
                    if (!ShowDeleteWriteDataWarningMessage(variableAccess.ShortName.Value,
                        string.Join(", ",
                            dataWriteCompletedEvents.Select(e => e.ShortName.Value).OrderBy(e => e))))
                        variableAccessList.Remove(variableAccess);
                }
            }

            // Each confirmed access is removed both from the runnable's collection and from this
            // row's Elements.
            foreach (var variableAccess in variableAccessList)
            {
                OwnerRunnableEntity.DataWriteAccesss.Remove(variableAccess);
                this.Elements.Remove(variableAccess);
            }

            // Elements has changed, so Names is raised to refresh the displayed names.
            OnPropertyChanged("Names");
        }

        private void AddNewVariableAccessToDataSendPoint()
        {
            // This is the send-side counterpart of AddNewVariableAccessToDataWriteAccess,
            // targeting the runnable's DataSendPoints.
            AddNewVariableAccessTo(OwnerRunnableEntity.DataSendPoints);
        }

        private void RemoveVariableAccessFromDataSendPoint()
        {
            // The same port and target matching as the write side, applied to the runnable's send
            // points.
            var variableAccessList = OwnerRunnableEntity.DataSendPoints
                .Where(vA => vA.AccessedVariable.Value != null
                             && vA.AccessedVariable.Value.AutosarVariableIref.Value != null
                             && vA.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value != null
                             && PortPrototypeRef == vA.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value
                             && TargetDataPrototypeRef == vA.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value)
                .ToList();

            // Collect all events for all variable accesses with a starting event that will be deleted
            // If at least one event is collected the user will be asked if this event should be deleted
            var dataSendCompletedEvents = new List<IDataSendCompletedEvent>();
            foreach (var variableAccess in variableAccessList.ToList())
            {
                // The event names are sorted and joined with ", " for the dialog. For example,
                // events named B and A are shown as "A, B".
                dataSendCompletedEvents = variableAccess.GetEventsForDataSendPoint().ToList();
                if (dataSendCompletedEvents.Count > 0)
                {
                    if (!ShowDeleteSendPointsWarningMessage(variableAccess.ShortName.Value,
                        string.Join(", ", dataSendCompletedEvents.Select(e => e.ShortName.Value).OrderBy(e => e))))
                        variableAccessList.Remove(variableAccess);
                }
            }

            foreach (var variableAccess in variableAccessList)
            {
                // Send points the user declined to delete were dropped from the list above, so
                // only confirmed ones are removed here.
                OwnerRunnableEntity.DataSendPoints.Remove(variableAccess);
                this.Elements.Remove(variableAccess);
            }

            OnPropertyChanged("Names");
        }

        ///<AMainUnitInfo>
        /// Method <c>ShowDeleteWriteDataWarningMessage</c> shows a warning message, that locked <c>VariableAccess<c> will be deleted.
        /// </AMainUnitInfo>
        protected internal bool ShowDeleteWriteDataWarningMessage(string variableAccess, string events)
        {
            var message = SoftwareSystemsMessages.DeleteWriteDataWarningMessage(variableAccess, events);
            // Only Yes returns true. Any other dialog result keeps the access.
            var result = message.Submit().Display().DialogResult;
            if (result == DialogResultCode.Yes)
                return true;

            return false;
        }

        ///<AMainUnitInfo>
        /// Method <c>ShowDeleteSendPointsWarningMessage</c> shows a warning message, that locked <c>VariableAccess<c> will be deleted.
        /// </AMainUnitInfo>
        protected internal bool ShowDeleteSendPointsWarningMessage(string variableAccess, string events)
        {
            var message = SoftwareSystemsMessages.DeleteSendPointWarningMessage(variableAccess, events);
            // The same rule as for write data applies here: any result other than Yes keeps the
            // send point.
            var result = message.Submit().Display().DialogResult;
            if (result == DialogResultCode.Yes)
                return true;

            return false;
        }

        public override void Dispose()
        {
            // The handler is detached before the selection is cleared. If the combo box was never
            // built, this getter builds it here just to detach from it.
            AccessOrDirection.PropertyChanged -= AccessOrDirectionOnPropertyChanged;
            AccessOrDirection.SelectedItem = null;
            accessOrDirection = null;

            // The base class is disposed only after this row's own combo box has been torn down.
            base.Dispose();
        }
    }
}
