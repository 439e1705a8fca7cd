/*
 * Shows one row that groups variable accesses of a runnable entity under a single explicit access
 * kind (read, write or read/write), and keeps the owner's read and written local variable lists in
 * line with the kind chosen in a combo box. The constructor passes the first access through
 * AddElement, which merges each added kind into SelectedExplicitAccess and shows the result in the
 * lazily built AccessOrDirection combo box. Selection changes reach
 * AccessOrDirectionOnPropertyChanged. The inherited PreventUpdateCausedByInternalAdd flag tells it
 * whether a change came from AddElement, where it only records the kind, or from the user, where
 * it edits the owner's lists.
 */
using System;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess;
using static torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess.AccessDirection;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;


namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    public class ExplicitDataAccessWrapper : LocalDataAccessWrapper
    {
        #region Variables

        /// <summary>
        /// Created on the first read of AccessOrDirection, and set back to null by Dispose.
        /// </summary>
        private ComboBoxCellViewModel accessOrDirection;

        /// <summary>
        /// Holds the current merged kind. The handler compares it with the new selection to choose
        /// list edits, so it must still hold the old kind until the handler ends.
        /// </summary>
        private ExplicitAccess selectedExplicitAccess;

        #endregion

        #region Construction

        /// <summary>
        /// The base constructor runs first with the owning entity. The first access then sets the
        /// kind from the field's default value, and UpdateVariableAccessRefs runs only after that
        /// element is in Elements.
        /// </summary>
        public ExplicitDataAccessWrapper(IRunnableEntity runnableEntity, IVariableAccess element, ExplicitAccess explicitAccess)
            : base(runnableEntity)
        {
            AddElement(element, explicitAccess);
            UpdateVariableAccessRefs();
        }

        #endregion

        #region Properties

        [WrapperProperty(Header = "Access/Direction")]
        public override ComboBoxCellViewModel AccessOrDirection
        {
            // The handler is attached only when the combo box is built, so repeated reads never
            // subscribe it twice. The items are the values of ExplicitAccessDict, and the handler
            // maps the chosen item back through StringToExplicitAccessDict.
            get
            {
                if (accessOrDirection == null)
                {
                    accessOrDirection = new ComboBoxCellViewModel(ExplicitAccessDict.Values);
                    accessOrDirection.PropertyChanged += AccessOrDirectionOnPropertyChanged;
                }

                return accessOrDirection;
            }
        }
        
        public ExplicitAccess SelectedExplicitAccess
        {
            // A plain field: setting it neither moves the combo box nor edits the read or written
            // local variables.
            get => selectedExplicitAccess;
            set => selectedExplicitAccess = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Merges the kind of one more access into the row. Read plus write gives read/write, a
        /// repeated kind keeps it, and anything added to read/write keeps read/write. Example:
        /// adding a read and then a write moves the kind to ExplicitRead and then to
        /// ExplicitReadWrite, and Elements ends up holding both accesses.
        /// </summary>
        public void AddElement(IVariableAccess element, ExplicitAccess explicitAccess)
        {
            // Marks the selections below as internal, so the change handler stores the kind and
            // leaves the owner's read and written lists alone.
            PreventUpdateCausedByInternalAdd = true;
            switch (selectedExplicitAccess)
            {
                // that means we are not there so far
                case ExplicitAccess.Empty:
                    // From the empty state the incoming kind is shown directly, and
                    // SelectedExplicitAccess receives it through the change handler rather than
                    // here.
                    AccessOrDirection.SelectedItem = ExplicitAccessDict[explicitAccess];
                    break;
                // that means that currently read does already exist
                case ExplicitAccess.ExplicitRead:
                    switch (explicitAccess)
                    {
                        case ExplicitAccess.ExplicitWrite:
                            // The field is set before the jump so the shared branch below shows
                            // read/write.
                            SelectedExplicitAccess = ExplicitAccess.ExplicitReadWrite;
                            goto case ExplicitAccess.ExplicitRead;
                        case ExplicitAccess.ExplicitRead:
                            AccessOrDirection.SelectedItem = ExplicitAccessDict[SelectedExplicitAccess];
                            break;
                        default:
                            // Only read or write can be merged into an existing read.
                            throw new ArgumentOutOfRangeException(nameof(explicitAccess));
                    }

                    break;
                case ExplicitAccess.ExplicitWrite:
                    switch (explicitAccess)
                    {
                        case ExplicitAccess.ExplicitRead:
                            SelectedExplicitAccess = ExplicitAccess.ExplicitReadWrite;
                            goto case ExplicitAccess.ExplicitWrite;
                        case ExplicitAccess.ExplicitWrite:
                            AccessOrDirection.SelectedItem = ExplicitAccessDict[SelectedExplicitAccess];
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(explicitAccess));
                    }
                    break;
                case ExplicitAccess.ExplicitReadWrite:
                    // Once read/write is reached, any added kind leaves it unchanged, and
                    // explicitAccess is not checked in this branch.
                    AccessOrDirection.SelectedItem = ExplicitAccessDict[SelectedExplicitAccess];
                    break;
                default:
                    // An unhandled current kind throws before the flag is reset or the element is
                    // added.
                    throw new ArgumentOutOfRangeException();
            }
            // Reset before the element is added, so later selection changes count as user edits.
            PreventUpdateCausedByInternalAdd = false;
            Elements.Add(element);
        }

        private void AccessOrDirectionOnPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only SelectedItem changes matter; other notifications are ignored.
            if (propertyChangedEventArgs.PropertyName != nameof(AccessOrDirection.SelectedItem))
            {
                return;
            }
            // A cleared selection maps to no kind and changes nothing.
            if (AccessOrDirection.SelectedItem == null)
            {
                return;
            }

            ExplicitAccess selectedEa = StringToExplicitAccessDict[AccessOrDirection.SelectedItem.ToString()];
            // During AddElement only the merged kind is stored and no list is edited.
            if (PreventUpdateCausedByInternalAdd)
            {
                SelectedExplicitAccess = selectedEa;
                return;
            }

            // The pair of old kind and new kind decides the list edits. Read to write moves the
            // access from the read list to the written list. A change to read/write adds the
            // missing direction. Read/write to a single direction removes the other one.
            switch (SelectedExplicitAccess)
            {
                // that means that currently read is selected
                case ExplicitAccess.ExplicitRead:
                    switch (selectedEa)
                    {
                        // this is just reassurance
                        case ExplicitAccess.ExplicitRead:
                            break;
                        case ExplicitAccess.ExplicitWrite:
                            RemoveVariableAccessFromReadLocal();
                            AddNewVariableAccessToWrittenLocal();
                            break;
                        case ExplicitAccess.ExplicitReadWrite:
                            AddNewVariableAccessToWrittenLocal();
                            break;
                        default:
                            // A new kind outside read, write and read/write, Empty included,
                            // throws here.
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // that means that currently write is selected
                case ExplicitAccess.ExplicitWrite:
                    switch (selectedEa)
                    {
                        // this is just reassurance
                        case ExplicitAccess.ExplicitWrite:
                            break;
                        case ExplicitAccess.ExplicitRead:
                            RemoveVariableAccessFromWrittenLocal();
                            AddNewVariableAccessToReadLocal();
                            break;
                        case ExplicitAccess.ExplicitReadWrite:
                            AddNewVariableAccessToReadLocal();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // that means that currently read & write are selected
                case ExplicitAccess.ExplicitReadWrite:
                    switch (selectedEa)
                    {
                        // this is just reassurance
                        case ExplicitAccess.ExplicitReadWrite:
                            break;
                        case ExplicitAccess.ExplicitRead:
                            RemoveVariableAccessFromWrittenLocal();
                            break;
                        case ExplicitAccess.ExplicitWrite:
                            RemoveVariableAccessFromReadLocal();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                // From the empty state no list changes, and the new kind is only recorded below.
                case ExplicitAccess.Empty:
                    break;
            }

            // Stored only after the edits, so the switch above compared against the previous kind.
            SelectedExplicitAccess = selectedEa;
        }

        /// <summary>
        /// These four helpers each pass one of the owner's two lists to the inherited add or remove
        /// helper.
        /// </summary>
        private void AddNewVariableAccessToReadLocal()
        {
            AddNewLocalVariableAccessTo(OwnerRunnableEntity.ReadLocalVariables);
        }

        private void RemoveVariableAccessFromReadLocal()
        {
            RemoveLocalVariableAccessFrom(OwnerRunnableEntity.ReadLocalVariables);
        }

        private void AddNewVariableAccessToWrittenLocal()
        {
            AddNewLocalVariableAccessTo(OwnerRunnableEntity.WrittenLocalVariables);
        }

        private void RemoveVariableAccessFromWrittenLocal()
        {
            RemoveLocalVariableAccessFrom(OwnerRunnableEntity.WrittenLocalVariables);
        }

        /// <summary>
        /// The handler is detached first so that clearing the selection below never reaches it. If
        /// the combo box was never built, the getter builds one here only to release it.
        /// </summary>
        public override void Dispose()
        {
            AccessOrDirection.PropertyChanged -= AccessOrDirectionOnPropertyChanged;
            AccessOrDirection.SelectedItem = null;
            accessOrDirection = null;
            base.Dispose();
        }

        #endregion
    }
}
