/*
 * Groups a runnable's variable accesses into wrapper rows and lets the user edit them. The
 * TryMergeDataAccess overloads add an access to an existing wrapper when it matches an element
 * already in that wrapper. Read and write accesses match by port and target data prototype.
 * Implicit and explicit accesses match by local variable reference. The commands delete accesses
 * from the seven access collections on Element, open a selection dialog or generate short names,
 * and each then calls ClearDataAccesses and raises a change for DataAccess. Arguments lazily
 * builds a grid model and pairs each argument with expected type information by position.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using static torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess.AccessDirection;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    public partial class RunnableViewModel : NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {
        /// <summary>
        /// Returns whether the access passes IsValidForDialog. On failure it also sets
        /// ExistsInvalidDataAccesses, which enables DeleteInvalidDataAccessesCommand. This method
        /// never sets the flag back to false.
        /// </summary>
        private bool CheckVariableAccesssValidity(IVariableAccess variableAccess)
        {
            if (!variableAccess.IsValidForDialog())
            {
                ExistsInvalidDataAccesses = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to merge data access
        /// </summary>
        /// <param name="dataAccessWrapper">Read Access</param>
        /// <param name="variableAccess">Variable Access</param>
        /// <param name="readAccess">Access</param>
        /// <returns>True if access was merged</returns>
        private static bool TryMergeDataAccess(DataReadAccessWrapper dataAccessWrapper, IVariableAccess variableAccess, ReadAccess readAccess)
        {
            // A match adds the access together with its ReadAccess to the wrapper, so one row can
            // hold several accesses to the same port data. On false the wrapper is left unchanged.
            if (HasDataAccessToBeMergedByPortAndDataTypeRef(dataAccessWrapper, variableAccess))
            {
                dataAccessWrapper.AddElement(variableAccess, readAccess);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to merge data access
        /// </summary>
        /// <param name="dataAccessWrapper">Write Access</param>
        /// <param name="variableAccess">Variable Access</param>
        /// <param name="writeAccess">Access</param>
        /// <returns>True if access was merged</returns>
        private static bool TryMergeDataAccess(DataWriteAccessWrapper dataAccessWrapper, IVariableAccess variableAccess, WriteAccess writeAccess)
        {
            // Same port-and-target rule as the read overload, but the WriteAccess is stored with
            // the access.
            if (HasDataAccessToBeMergedByPortAndDataTypeRef(dataAccessWrapper, variableAccess))
            {
                dataAccessWrapper.AddElement(variableAccess, writeAccess);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to merge data access
        /// </summary>
        /// <param name="dataAccessWrapper">Implicit Access</param>
        /// <param name="variableAccess">Variable Access</param>
        /// <param name="implicitAccess">Access</param>
        /// <returns>True if access was merged</returns>
        private static bool TryMergeDataAccess(ImplicitDataAccessWrapper dataAccessWrapper, IVariableAccess variableAccess, ImplicitAccess implicitAccess)
        {
            // Implicit accesses are grouped by their local variable reference rather than by port.
            if (HasDataAccessToBeMergedByLocalVariableRef(dataAccessWrapper, variableAccess))
            {
                dataAccessWrapper.AddElement(variableAccess, implicitAccess);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to merge data access
        /// </summary>
        /// <param name="dataAccessWrapper">Explicit Access</param>
        /// <param name="variableAccess">Variable Access</param>
        /// <param name="explicitAccess">Access</param>
        /// <returns>True if access was merged</returns>
        private static bool TryMergeDataAccess(ExplicitDataAccessWrapper dataAccessWrapper, IVariableAccess variableAccess, ExplicitAccess explicitAccess)
        {
            // Explicit accesses use the same local variable rule as implicit ones.
            if (HasDataAccessToBeMergedByLocalVariableRef(dataAccessWrapper, variableAccess))
            {
                dataAccessWrapper.AddElement(variableAccess, explicitAccess);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check the property LocalVariableRef for wrapperElement and variableAccess
        /// </summary>
        /// <param name="dataAccessWrapper">Access Wrapper</param>
        /// <param name="variableAccess">Variable Access</param>
        public static bool HasDataAccessToBeMergedByLocalVariableRef(DataAccessWrapper dataAccessWrapper, IVariableAccess variableAccess)
        {
            // If one variableAccess or just wrapperElement does not have a LocalVariableRef do nothing, don't merge
            if (dataAccessWrapper.Elements.Any(
                wrapperElement => variableAccess.AccessedVariable.Value != null
                    && wrapperElement.AccessedVariable.Value != null
                    && wrapperElement.AccessedVariable.Value.LocalVariableRef.Value != null
                    && wrapperElement.AccessedVariable.Value.LocalVariableRef.Value == variableAccess.AccessedVariable.Value.LocalVariableRef.Value))
            {
                // An element only matches when both accesses have an AccessedVariable. Accesses
                // without a LocalVariableRef are never merged together.
                return true;
            }

            // Also reached for a wrapper with no elements, since Any over an empty sequence yields
            // false.
            return false;
        }

        /// <summary>
        /// Check the property PortPrototypeRef and TargetDataPrototypeRef for wrapperElement and variableAccess
        /// </summary>
        /// <param name="dataAccessWrapper">Access Wrapper</param>
        /// <param name="variableAccess">Variable Access</param>
        public static bool HasDataAccessToBeMergedByPortAndDataTypeRef(DataAccessWrapper dataAccessWrapper, IVariableAccess variableAccess)
        {
            // Both references stay null when variableAccess, its AccessedVariable or its
            // AutosarVariableIref is missing. The test below still demands a non-null port on the
            // wrapper element, so an access with a null port never matches.
            IPortPrototypeRef portPrototypeRef = null;
            ITargetDataPrototypeRef targetDataPrototypeRef = null;

            if (variableAccess != null
                && variableAccess.AccessedVariable.Value != null
                && variableAccess.AccessedVariable.Value.AutosarVariableIref.Value != null)
            {
                if (variableAccess.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value != null)
                {
                    portPrototypeRef = variableAccess.AccessedVariable.Value
                        .AutosarVariableIref.Value.PortPrototypeRef.Value;
                }

                if (variableAccess.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
                {
                    targetDataPrototypeRef = variableAccess.AccessedVariable.Value
                        .AutosarVariableIref.Value.TargetDataPrototypeRef.Value;
                }
            }


            // If one variableAccess or just wrapperElement does not have a PortPrototypeRef or TargetDataPrototypeRef do nothing, don't merge
            // If PortPrototypeRef or TargetDataPrototypeRef to be set
            if (dataAccessWrapper.Elements.Any(
                wrapperElement => wrapperElement.AccessedVariable.Value != null
                    && wrapperElement.AccessedVariable.Value.AutosarVariableIref.Value != null
                    && wrapperElement.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value != null
                    && portPrototypeRef == wrapperElement.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value
                    && targetDataPrototypeRef == wrapperElement.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value
                    ))
            {
                // The == checks on these interface references compare object identity. Example: an
                // access with port P and target T matches an element with P and T. An access with
                // port P and no target matches only an element with P and no target, because null
                // == null passes the second check.
                return true;
            }

            return false;
        }

        #region Properties

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool ExistsInvalidDataAccesses
        {
            get => existsInvalidDataAccesses;
            set
            {
                existsInvalidDataAccesses = value;
                OnPropertyChanged(nameof(ExistsInvalidDataAccesses));
            }
        }

        /// <summary>
        /// Single current row: CanDeleteDataAccess needs it non-null, and DeleteDataAccess uses its
        /// position to pick the next row.
        /// </summary>
        public DataAccessWrapper SelectedDataAccess
        {
            get => selectedDataAccess;
            set
            {
                selectedDataAccess = value;
                OnPropertyChanged(nameof(SelectedDataAccess));
            }
        }

        /// <summary>
        /// Multi-selection held as plain objects. The commands filter it with
        /// OfType&lt;DataAccessWrapper&gt;, so other items are ignored.
        /// </summary>
        public ObservableCollection<object> SelectedDataAccesses { get; set; } = new ObservableCollection<object>();

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first get and cached in its backing field, so later reads
        /// return the same instance.
        /// </summary>
        public RelayCommand DeleteInvalidDataAccessesCommand 
        {
            get
            {
                if (deleteInvalidDataAccessesCommand == null)
                {
                    // Can-execute follows ExistsInvalidDataAccesses, which only
                    // CheckVariableAccesssValidity sets here.
                    deleteInvalidDataAccessesCommand = new RelayCommand(DeleteInvalidDataAccesses, (o) => this.ExistsInvalidDataAccesses);
                }
                return deleteInvalidDataAccessesCommand;
            }
        }
        public RelayCommand SelectDataAccessCommand
        {
            get
            {
                if (selectDataAccessCommand == null)
                {
                    selectDataAccessCommand = new RelayCommand(SelectDataAccess);
                }
                return selectDataAccessCommand;
            }
        }

        public RelayCommand DeleteDataAccessCommand
        {
            get
            {
                if (deleteDataAccessCommand == null)
                {
                    deleteDataAccessCommand = new RelayCommand(DeleteDataAccess, CanDeleteDataAccess);
                }
                return deleteDataAccessCommand;
            }
        }

        public RelayCommand GenerateDataAccessNamesCommand
        {
            get
            {
                if (generateDataAccessNamesCommand == null)
                {
                    // Enabled when anything is selected, even if none of the selected items are
                    // wrappers.
                    generateDataAccessNamesCommand = new RelayCommand(GenerateDataAccessNames, (o) => SelectedDataAccesses.Count >= 1);
                }
                return generateDataAccessNamesCommand;
            }
        }

        private void DeleteInvalidDataAccesses(object obj)
        {
            // Each collection is filtered independently with the same IsValidForDialog rule that
            // CheckVariableAccesssValidity uses.
            DeleteInvalidVariableAccessesFrom(this.Element.DataReadAccesss);
            DeleteInvalidVariableAccessesFrom(this.Element.DataReceivePointByArguments);
            DeleteInvalidVariableAccessesFrom(this.Element.DataReceivePointByValues);
            DeleteInvalidVariableAccessesFrom(this.Element.DataWriteAccesss);
            DeleteInvalidVariableAccessesFrom(this.Element.DataSendPoints);
            DeleteInvalidVariableAccessesFrom(this.Element.ReadLocalVariables);
            DeleteInvalidVariableAccessesFrom(this.Element.WrittenLocalVariables);
            // Runs after all removals so DataAccess is refreshed once.
            ClearDataAccesses();
            OnPropertyChanged(nameof(DataAccess));
        }

        private void DeleteInvalidVariableAccessesFrom(DomainModel.EntityFoundation.EntityDescriptors.ICreateableListDescriptor<IVariableAccess> variableAccessesCollection)
        {
            // ToList takes a snapshot of the matches before removing, because removing while
            // enumerating the live collection would invalidate the enumerator.
            foreach (IVariableAccess variableAccess in variableAccessesCollection.Where(variableAccess => !variableAccess.IsValidForDialog()).ToList())
            {
                variableAccessesCollection.Remove(variableAccess);
            }
        }

        private void SelectDataAccess(object obj)
        {
            UnifiedDataAccessSelectionDialog selectionDialog = new UnifiedDataAccessSelectionDialog(this.Element);
            // Only a true result applies UpdateAccessPoints. On cancel or null the list is still
            // cleared and the selection is reset below.
            if (this.DialogManager.ShowSelectionDialog(selectionDialog) == true)
            {
                selectionDialog.UpdateAccessPoints();
            }
            ClearDataAccesses();
            OnPropertyChanged(nameof(DataAccess));
            // Clearing first and then choosing the first row raises two notifications. With an
            // empty list FirstOrDefault leaves the selection null.
            SelectedDataAccess = null;
            SelectedDataAccess = DataAccess.FirstOrDefault();
        }

        private void DeleteDataAccess(object obj)
        {
            if (SelectedDataAccess != null)
            {
                // Position taken from the list before any removal. It drives the choice of the row
                // to select afterwards.
                int index = DataAccess.IndexOf(SelectedDataAccess);
                bool hasDataAccessElementRemoved = false;
                // Counts wrappers that lost at least one element, not individual removed elements.
                int entityRemovedCount = 0;

                foreach (DataAccessWrapper dataAccessWrapper in SelectedDataAccesses.OfType<DataAccessWrapper>())
                {
                    foreach (IVariableAccess wrapperElement in dataAccessWrapper.Elements)
                    {
                        // Each element is tried against all seven collections, and the flag ORs in
                        // whether any of these removals succeeded.
                        hasDataAccessElementRemoved |= this.Element.DataReadAccesss.Remove(wrapperElement);
                        hasDataAccessElementRemoved |= this.Element.DataReceivePointByArguments.Remove(wrapperElement);
                        hasDataAccessElementRemoved |= this.Element.DataReceivePointByValues.Remove(wrapperElement);
                        hasDataAccessElementRemoved |= this.Element.DataWriteAccesss.Remove(wrapperElement);
                        hasDataAccessElementRemoved |= this.Element.DataSendPoints.Remove(wrapperElement);
                        hasDataAccessElementRemoved |= this.Element.ReadLocalVariables.Remove(wrapperElement);
                        hasDataAccessElementRemoved |= this.Element.WrittenLocalVariables.Remove(wrapperElement);
                    }

                    if (hasDataAccessElementRemoved)
                    {
                        entityRemovedCount++;
                    }

                    // Reset per wrapper so entityRemovedCount grows by at most one for each
                    // wrapper.
                    hasDataAccessElementRemoved = false;
                }

                // When nothing was removed the list is not refreshed, but the selection is still
                // recomputed from the old index.
                if (entityRemovedCount > 0)
                {
                    ClearDataAccesses();
                    OnPropertyChanged(nameof(DataAccess));
                }

                // Example: the selected row is at index 3 and two wrappers were removed, so the
                // new index is 1. Index 0 stays 0 and is never moved below zero here.
                if (index > 0)
                {
                    index -= entityRemovedCount;
                }

                // Out-of-range cases, such as deleting the last rows, leave no selection.
                if (DataAccess.Count > 0 && index >= 0 && index < DataAccess.Count)
                {
                    if (index == 0)
                    {
                        // Clearing first makes the setter raise a change from null to the row now
                        // at position 0.
                        SelectedDataAccess = null;
                    }
                    SelectedDataAccess = DataAccess.ElementAt(index);
                }
                else
                {
                    SelectedDataAccess = null;
                }
            }
        }

        /// <summary>
        /// Asks every access inside each selected wrapper to set a generated short name;
        /// TrySetGeneratedShortName may leave some unchanged.
        /// </summary>
        private void GenerateDataAccessNames(object obj)
        {
            foreach (DataAccessWrapper dataAccessWrapper in SelectedDataAccesses.OfType<DataAccessWrapper>())
            {
                foreach (IVariableAccess wrapperElement in dataAccessWrapper.Elements)
                {
                    wrapperElement.TrySetGeneratedShortName();
                }
            }
            // Refreshed afterwards so the rows can show the new names.
            ClearDataAccesses();
            OnPropertyChanged(nameof(DataAccess));
        }

        /// <summary>
        /// Depends only on the single SelectedDataAccess, not on SelectedDataAccesses.
        /// </summary>
        private bool CanDeleteDataAccess(object obj) => SelectedDataAccess != null;

        #endregion

        public GridCollectionViewModel<IRunnableEntityArgument, ArgumentWrapper> Arguments
        {
            get
            {
                if (arguments == null)
                {
                    // Built on first get. The grid model subscribes to
                    // Element.Arguments.CollectionChanged so later edits reach it.
                    arguments = new GridCollectionViewModel<IRunnableEntityArgument, ArgumentWrapper>(Element.Arguments, AddNewArgument, this);
                    Element.Arguments.CollectionChanged += arguments.OnCollectionChanged;

                    // Now set the expected values
                    List<KeyValuePair<IAutosarDataType, IARObject>> argINformations = GetAndCheckArgumentInformations();

                    // A null list skips the pairing, and HasArgumentsCountMissmatch is left
                    // untouched.
                    if (argINformations != null)
                    {
                        int index = 0;
                        foreach (ArgumentWrapper argument in arguments)
                        {
                            // Pairing is by position: when there are more arguments than
                            // informations, the extra arguments keep no ArgumentInformation.
                            if (index < argINformations.Count)
                            {
                                argument.ArgumentInformation = argINformations[index];
                            }
                            index++;
                        }

                        // Check if number of data is equal to expected data
                        if (arguments.Count != argINformations.Count && !HasNoOperationInvokedEvent && Element.Arguments.Count > 0)
                        {
                            // Example: 3 arguments and 2 informations, with no operation-invoked
                            // event and a non-empty Element.Arguments, set the flag to true.
                            // Matching counts, an empty list or an operation-invoked event clear
                            // it.
                            HasArgumentsCountMissmatch = true;
                        }
                        else
                        {
                            HasArgumentsCountMissmatch = false;
                        }
                    }
                }

                return arguments;
            }
        }
    }
}
