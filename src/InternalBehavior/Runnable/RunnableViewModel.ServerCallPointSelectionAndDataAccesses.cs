/*
 * Supports the runnable editor's selection of server call points and builds the list of
 * data-access rows it shows. The three helper methods match, find and convert server call points
 * by the SdId of their required operation and context port, and compare them with port/element
 * pairs from an interface selection dialog. The DataAccess property fills its backing collection
 * on first read by calling InitializeDataAccesses. That method walks the runnable's read, receive,
 * write, send and local-variable accesses in a fixed order, folds each one into an existing
 * wrapper when a merge succeeds, and otherwise adds a new wrapper. It then restores the selection
 * by list position.
 */
using DevExpress.Xpf.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.ROperationInAtomicSwcInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    public partial class RunnableViewModel : NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {

        #region CustomMethods

        /// <summary>
        /// Returns true as soon as one server call point targets the same operation on the same
        /// port as the given pair, both compared by SdId. Call points with a missing link in the
        /// reference chain are skipped rather than matched, and with no call points the result is
        /// false.
        /// </summary>
        private bool CheckOperationAlreadyExists(PortElementAssociation portElementAssociation)
        {
            foreach (IServerCallPoint serverCallPoint in Element.ServerCallPoints)
            {
                // The null checks come before the SdId comparisons so that an incomplete instance
                // reference is passed over instead of dereferenced.
                if (serverCallPoint.OperationIref.Value != null &&
                    serverCallPoint.OperationIref.Value.TargetRequiredOperationRef.Value != null &&
                    serverCallPoint.OperationIref.Value.ContextRPortRef.Value != null &&
                    serverCallPoint.OperationIref.Value.TargetRequiredOperationRef.Value.SdId == portElementAssociation.Element.SdId &&
                    serverCallPoint.OperationIref.Value.ContextRPortRef.Value.SdId == portElementAssociation.Port.SdId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lazily yields the runnable's server call points whose operation and port match a pair
        /// the dialog reports as removed. Because it is an iterator, nothing runs until the caller
        /// enumerates it.
        /// </summary>
        private IEnumerable<IServerCallPoint> GetUnselectedElements(InterfaceSelectionDialog selectionDialog)
        {
            // The snapshot is taken when enumeration starts, so removing call points from
            // Element.ServerCallPoints while consuming the results does not disturb the inner
            // loop.
            var serverCallPoints = Element.ServerCallPoints.ToList();

            // The outer loop runs over the removed pairs, so results are grouped by pair in the
            // dialog's order, and a call point is yielded once for each pair it matches.
            foreach (PortElementAssociation element in selectionDialog.GetRemovedElementsWithPortAssosiation())
            {
                foreach (IServerCallPoint serverCallPoint in serverCallPoints)
                {
                    IROperationInAtomicSwcInstanceRef operationInstaceRef = serverCallPoint.OperationIref.Value;
                    if (operationInstaceRef != null)
                    {
                        IClientServerOperation targetOperation = operationInstaceRef.TargetRequiredOperationRef.Value;
                        if (targetOperation != null)
                        {
                            IContextRPortRef contextPort = operationInstaceRef.ContextRPortRef.Value;
                            if (contextPort != null && targetOperation.SdId == element.Element.SdId && contextPort.SdId == element.Port.SdId)
                            {
                                yield return serverCallPoint;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts server call points into port/operation pairs in input order and skips any call
        /// point whose instance reference, target operation or context port is missing. An empty
        /// input gives an empty list.
        /// </summary>
        private static List<PortElementAssociation> ExtractPortElementAssociation(List<IServerCallPoint> elements)
        {
            List<PortElementAssociation> dictionary = new List<PortElementAssociation>();

            foreach (IServerCallPoint serverCallPoint in elements)
            {
                if (serverCallPoint.OperationIref.Value != null &&
                    serverCallPoint.OperationIref.Value.TargetRequiredOperationRef.Value != null &&
                    serverCallPoint.OperationIref.Value.ContextRPortRef.Value != null)
                {
                    // The context port reference is requested as IPortPrototype through ValueAs,
                    // while the operation is passed as it is read.
                    dictionary.Add(new PortElementAssociation(serverCallPoint.OperationIref.Value.ContextRPortRef.ValueAs<IPortPrototype>(),
                        serverCallPoint.OperationIref.Value.TargetRequiredOperationRef.Value));
                }
            }

            return dictionary;
        }

        #endregion 

        #region DataAccess

        /// <summary>
        /// Built on first read. Later reads return the same collection until another
        /// InitializeDataAccesses call replaces the backing field.
        /// </summary>
        public ObservableCollection<DataAccessWrapper> DataAccess
        {
            get
            {
                if (dataAccess == null)
                {
                    InitializeDataAccesses();
                }
                return dataAccess;
            }
        }


        /// <summary>
        /// Rebuilds the data-access rows from scratch. For each access kind in turn, accesses that
        /// fail CheckVariableAccesssValidity are dropped. Each remaining access is then offered to
        /// the existing wrappers of the matching wrapper type, and it becomes a new row only if
        /// none of them merges it. The finished list replaces the backing field with a new
        /// collection instance rather than changing the old one.
        /// </summary>
        private void InitializeDataAccesses()
        {
            // Holds the position of the current selection so that the row at the same index can be
            // reselected after the rebuild. IndexOf gives -1 when the selection is not in the
            // list, which later clears the selection.
            var oldIndex = 0;
            if (SelectedDataAccess != null)
            {
                oldIndex = dataAccess.IndexOf(SelectedDataAccess);
            }

            // Reset before any validity check runs in this rebuild.
            ExistsInvalidDataAccesses = false;
            var dataAccesses = new List<DataAccessWrapper>();

            foreach (var dataReadAccesss in Element.DataReadAccesss)
            {
                if (!CheckVariableAccesssValidity(dataReadAccesss)) continue;

                // Any stops at the first wrapper whose TryMergeDataAccess returns true, so an
                // access is merged into at most one row. For example, with wrappers [A, B], a
                // merge into A means B is never offered the access. Only read wrappers are tried,
                // so reads never fold into write rows.
                if (dataAccesses.Any(o => o is DataReadAccessWrapper && TryMergeDataAccess((DataReadAccessWrapper)o, dataReadAccesss, AccessDirection.ReadAccess.Read))) continue;

                dataAccesses.Add(new DataReadAccessWrapper(Element, dataReadAccesss, AccessDirection.ReadAccess.Read));
            }

            foreach (var dataReceivePointByArgument in Element.DataReceivePointByArguments)
            {
                if (!CheckVariableAccesssValidity(dataReceivePointByArgument)) continue;

                if (dataAccesses.Any(o => o is DataReadAccessWrapper && TryMergeDataAccess((DataReadAccessWrapper)o, dataReceivePointByArgument, AccessDirection.ReadAccess.ReceiveByArgument))) continue;

                // Receive points whose data prototype has a QUEUED implementation policy get the
                // queued wrapper, and all others get the plain read wrapper.
                if (IsQueued(dataReceivePointByArgument))
                {
                    dataAccesses.Add(new QueuedDataReadAccessWrapper(Element, dataReceivePointByArgument, AccessDirection.ReadAccess.ReceiveByArgument));
                }
                else
                {
                    dataAccesses.Add(new DataReadAccessWrapper(Element, dataReceivePointByArgument, AccessDirection.ReadAccess.ReceiveByArgument));
                }
            }

            foreach (var dataReceivePointByValue in Element.DataReceivePointByValues)
            {
                if (!CheckVariableAccesssValidity(dataReceivePointByValue)) continue;

                if (dataAccesses.Any(o => o is DataReadAccessWrapper && TryMergeDataAccess((DataReadAccessWrapper)o, dataReceivePointByValue, AccessDirection.ReadAccess.ReceiveByValue))) continue;

                dataAccesses.Add(new DataReadAccessWrapper(Element, dataReceivePointByValue, AccessDirection.ReadAccess.ReceiveByValue));
            }

            // Writes and sends are handled after all read kinds and are offered only to write
            // wrappers.
            foreach (var dataWriteAccesss in Element.DataWriteAccesss)
            {
                if (!CheckVariableAccesssValidity(dataWriteAccesss)) continue;

                if (dataAccesses.Any(o => o is DataWriteAccessWrapper && TryMergeDataAccess((DataWriteAccessWrapper)o, dataWriteAccesss, AccessDirection.WriteAccess.Write))) continue;

                dataAccesses.Add(new DataWriteAccessWrapper(Element, dataWriteAccesss, AccessDirection.WriteAccess.Write));
            }

            foreach (var dataSendPoint in Element.DataSendPoints)
            {
                if (!CheckVariableAccesssValidity(dataSendPoint)) continue;

                if (dataAccesses.Any(o => o is DataWriteAccessWrapper && TryMergeDataAccess((DataWriteAccessWrapper)o, dataSendPoint, AccessDirection.WriteAccess.Send))) continue;

                // Applies the same queued split to send points as to receive-by-argument points.
                if (IsQueued(dataSendPoint))
                {
                    dataAccesses.Add(new QueuedDataWriteAccessWrapper(Element, dataSendPoint, AccessDirection.WriteAccess.Send));
                }
                else
                {
                    dataAccesses.Add(new DataWriteAccessWrapper(Element, dataSendPoint, AccessDirection.WriteAccess.Send));
                }
            }

            // Local-variable accesses are added only when the runnable's owner is an
            // ISwcInternalBehavior, because that owner holds the implicit and explicit
            // inter-runnable variable lists they are classified against.
            var dataOwner = Element.Owner as ISwcInternalBehavior;
            if (dataOwner != null)
            {
                foreach (var readLocalVariable in Element.ReadLocalVariables)
                {
                    IVariableDataPrototype variable = null;
                    if (!CheckVariableAccesssValidity(readLocalVariable))
                        continue;

                    // The accessed local variable is looked up in the owner's two lists, and a
                    // variable that is in neither list produces no row.
                    variable = readLocalVariable.AccessedVariable.Value.LocalVariableRef.Value;
                    // This block has no continue, so a variable present in both the implicit and
                    // explicit lists yields both an implicit row and an explicit row.
                    if (dataOwner.ImplicitInterRunnableVariables.Contains(variable))
                    {
                        if (!dataAccesses.Any(o => o is ImplicitDataAccessWrapper && TryMergeDataAccess((ImplicitDataAccessWrapper)o, readLocalVariable, AccessDirection.ImplicitAccess.ImplicitRead)))
                            dataAccesses.Add(new ImplicitDataAccessWrapper(Element, readLocalVariable, AccessDirection.ImplicitAccess.ImplicitRead));
                    }
                        
                    if (dataOwner.ExplicitInterRunnableVariables.Contains(variable))
                    {
                        // The continue here has the same effect as the negated check in the
                        // implicit branch, because nothing follows it in the loop body.
                        if (dataAccesses.Any(o => o is ExplicitDataAccessWrapper && TryMergeDataAccess((ExplicitDataAccessWrapper)o, readLocalVariable, AccessDirection.ExplicitAccess.ExplicitRead)))
                            continue;

                        dataAccesses.Add(new ExplicitDataAccessWrapper(Element, readLocalVariable, AccessDirection.ExplicitAccess.ExplicitRead));
                    }
                        
                }

                // Written local variables follow the same implicit/explicit classification as read
                // ones, using the write directions.
                foreach (var writtenLocalVariable in Element.WrittenLocalVariables)
                {
                    IVariableDataPrototype variable = null;
                    if (!CheckVariableAccesssValidity(writtenLocalVariable))
                        continue;

                    variable = writtenLocalVariable.AccessedVariable.Value.LocalVariableRef.Value;
                    if (dataOwner.ImplicitInterRunnableVariables.Contains(variable))
                    {
                        if (!dataAccesses.Any(o => o is ImplicitDataAccessWrapper && TryMergeDataAccess((ImplicitDataAccessWrapper)o, writtenLocalVariable, AccessDirection.ImplicitAccess.ImplicitWrite)))
                            dataAccesses.Add(new ImplicitDataAccessWrapper(Element, writtenLocalVariable, AccessDirection.ImplicitAccess.ImplicitWrite));
                    }
                        
                    if (dataOwner.ExplicitInterRunnableVariables.Contains(variable))
                    {
                        if (dataAccesses.Any(o => o is ExplicitDataAccessWrapper && TryMergeDataAccess((ExplicitDataAccessWrapper)o, writtenLocalVariable, AccessDirection.ExplicitAccess.ExplicitWrite)))
                            continue;

                        dataAccesses.Add(new ExplicitDataAccessWrapper(Element, writtenLocalVariable, AccessDirection.ExplicitAccess.ExplicitWrite));
                    }
                        
                }
            }

            dataAccess = new ObservableCollection<DataAccessWrapper>(dataAccesses);

            // Selection is restored by position, not identity. If index 2 was selected and the
            // rebuild yields 4 rows, whatever is now at index 2 becomes selected. With only 2
            // rows, or with oldIndex at -1, the selection becomes null.
            if (dataAccess.Count > 0 && oldIndex >= 0 && oldIndex < dataAccess.Count)
            {
                SelectedDataAccess = dataAccess.ElementAt(oldIndex);
            }
            else
            {
                SelectedDataAccess = null;
            }
        }

        /// <summary>
        /// Follows the access through its accessed variable, instance reference and target data
        /// prototype. Any missing link returns false, so an incomplete reference is treated as not
        /// queued.
        /// </summary>
        private bool IsQueued(IVariableAccess variableAccess)
        {
            var vRef = variableAccess.AccessedVariable.Value;
            if (vRef == null) return false;

            var vInAtomicRef = vRef.AutosarVariableIref.Value;
            if (vInAtomicRef == null) return false;

            var dataPrototype = vInAtomicRef.TargetDataPrototypeRef.Value;
            if (dataPrototype == null) return false;

            return dataPrototype.GetSwImplPolicy() == SwImplPolicyEnum.QUEUED;
        }

        #endregion
    }
}
