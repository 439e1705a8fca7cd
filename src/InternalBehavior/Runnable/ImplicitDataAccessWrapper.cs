/*
 * Works like the explicit wrapper but for implicit access kinds: one row groups a runnable
 * entity's variable accesses under implicit read, write or read/write, and the owner's read and
 * written local variable lists follow the kind chosen in a combo box. AddElement merges each added
 * kind into SelectedImplicitAccess and shows it in the lazily built AccessOrDirection combo box.
 * AccessOrDirectionOnPropertyChanged either just records the kind while the inherited
 * PreventUpdateCausedByInternalAdd flag is set, or turns a user's change into adds and removes on
 * the owner's lists.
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
    public class ImplicitDataAccessWrapper : LocalDataAccessWrapper
    {
        #region Variables

        /// <summary>
        /// Built on the first read of AccessOrDirection and set back to null by Dispose.
        /// </summary>
        private ComboBoxCellViewModel accessOrDirection;

        /// <summary>
        /// The current merged kind. The handler reads it as the old kind before overwriting it, so
        /// the list edits depend on it lagging the combo box.
        /// </summary>
        private ImplicitAccess selectedImplicitAccess;

        #endregion

        #region Construction

        /// <summary>
        /// The base constructor stores the owning entity first. AddElement then sets the kind for
        /// the first access, and UpdateVariableAccessRefs runs once that access is in Elements.
        /// </summary>
        public ImplicitDataAccessWrapper(IRunnableEntity runnableEntity, IVariableAccess element, ImplicitAccess implicitAccess)
            : base(runnableEntity)
        {
            AddElement(element, implicitAccess);
            UpdateVariableAccessRefs();
        }

        #endregion

        #region Properties

        [WrapperProperty(Header = "Access/Direction")]
        public override ComboBoxCellViewModel AccessOrDirection
        {
            // The handler is subscribed only at creation, so it is never attached twice. The items
            // come from ImplicitAccessDict, and StringToImplicitAccessDict maps the chosen item
            // back to the enum.
            get
            {
                if (accessOrDirection == null)
                {
                    accessOrDirection = new ComboBoxCellViewModel(ImplicitAccessDict.Values);
                    accessOrDirection.PropertyChanged += AccessOrDirectionOnPropertyChanged;
                }

                return accessOrDirection;
            }
        }

        public ImplicitAccess SelectedImplicitAccess
        {
            // A plain field: writing it changes neither the combo box nor the owner's lists.
            get => selectedImplicitAccess;
            set => selectedImplicitAccess = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Combines one more access kind with the current one. Read with write gives read/write,
        /// the same kind again keeps it, and read/write absorbs anything. Example: adding an
        /// implicit write and then an implicit read ends at ImplicitReadWrite, with both accesses
        /// in Elements.
        /// </summary>
        public void AddElement(IVariableAccess element, ImplicitAccess implicitAccess)
        {
            // While this is set, the change handler records the kind without adding or removing
            // list entries.
            PreventUpdateCausedByInternalAdd = true;
            switch (selectedImplicitAccess)
            {
                // that means we are not there so far
                case ImplicitAccess.Empty:
                    // The empty state shows the incoming kind directly, and the change handler
                    // stores it in SelectedImplicitAccess.
                    AccessOrDirection.SelectedItem = ImplicitAccessDict[implicitAccess];
                    break;
                // that means that currently read does already exist
                case ImplicitAccess.ImplicitRead:
                    switch (implicitAccess)
                    {
                        case ImplicitAccess.ImplicitWrite:
                            // Set before jumping so the shared branch shows read/write.
                            SelectedImplicitAccess = ImplicitAccess.ImplicitReadWrite;
                            goto case ImplicitAccess.ImplicitRead;
                        case ImplicitAccess.ImplicitRead:
                            AccessOrDirection.SelectedItem = ImplicitAccessDict[SelectedImplicitAccess];
                            break;
                        default:
                            // Only read or write can be merged into an existing read.
                            throw new ArgumentOutOfRangeException(nameof(implicitAccess));
                    }
                    break;
                case ImplicitAccess.ImplicitWrite:
                    switch (implicitAccess)
                    {
                        case ImplicitAccess.ImplicitRead:
                            SelectedImplicitAccess = ImplicitAccess.ImplicitReadWrite;
                            goto case ImplicitAccess.ImplicitWrite;
                        case ImplicitAccess.ImplicitWrite:
                            AccessOrDirection.SelectedItem = ImplicitAccessDict[SelectedImplicitAccess];
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(implicitAccess));
                    }
                    break;
                case ImplicitAccess.ImplicitReadWrite:
                    // Read/write stays as it is whatever is added, and implicitAccess is not
                    // checked in this branch.
                    AccessOrDirection.SelectedItem = ImplicitAccessDict[SelectedImplicitAccess];
                    break;
                default:
                    // An unhandled current kind throws before the flag is cleared or the element
                    // is added.
                    throw new ArgumentOutOfRangeException();
            }
            // Cleared before the element is added, so later selection changes are handled as user
            // edits.
            PreventUpdateCausedByInternalAdd = false;
            Elements.Add(element);
        }

        private void AccessOrDirectionOnPropertyChanged(object sender,
                    System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Notifications for any property other than SelectedItem are ignored.
            if (propertyChangedEventArgs.PropertyName != nameof(AccessOrDirection.SelectedItem))
            {
                return;
            }
            // A null selection maps to no kind and leaves everything unchanged.
            if (AccessOrDirection.SelectedItem == null)
            {
                return;
            }

            ImplicitAccess selectedIa = StringToImplicitAccessDict[AccessOrDirection.SelectedItem.ToString()];
            // Inside AddElement the kind is stored and the lists are not edited.
            if (PreventUpdateCausedByInternalAdd)
            {
                SelectedImplicitAccess = selectedIa;
                return;
            }

            // The old kind and the new kind decide the edits. Write to read moves the access from
            // the written list to the read list. A change to read/write adds the missing
            // direction. Read/write to a single direction drops the other one.
            switch (SelectedImplicitAccess)
            {
                // that means that currently read is selected
                case ImplicitAccess.ImplicitRead:
                    switch (selectedIa)
                    {
                        // this is just reassurance
                        case ImplicitAccess.ImplicitRead:
                            break;
                        case ImplicitAccess.ImplicitWrite:
                            RemoveVariableAccessFromReadLocal();
                            AddNewVariableAccessToWrittenLocal();
                            break;
                        case ImplicitAccess.ImplicitReadWrite:
                            AddNewVariableAccessToWrittenLocal();
                            break;
                        default:
                            // A new kind other than read, write or read/write, Empty included,
                            // throws.
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // that means that currently write is selected
                case ImplicitAccess.ImplicitWrite:
                    switch (selectedIa)
                    {
                        // this is just reassurance
                        case ImplicitAccess.ImplicitWrite:
                            break;
                        case ImplicitAccess.ImplicitRead:
                            RemoveVariableAccessFromWrittenLocal();
                            AddNewVariableAccessToReadLocal();
                            break;
                        case ImplicitAccess.ImplicitReadWrite:
                            AddNewVariableAccessToReadLocal();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // that means that currently read & write are selected
                case ImplicitAccess.ImplicitReadWrite:
                    switch (selectedIa)
                    {
                        // this is just reassurance
                        case ImplicitAccess.ImplicitReadWrite:
                            break;
                        case ImplicitAccess.ImplicitRead:
                            RemoveVariableAccessFromWrittenLocal();
                            break;
                        case ImplicitAccess.ImplicitWrite:
                            RemoveVariableAccessFromReadLocal();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                // Starting from empty, no list is edited and the new kind is only stored below.
                case ImplicitAccess.Empty:
                    break;
            }
            // Stored after the edits, so the switch above saw the previous kind.
            SelectedImplicitAccess = selectedIa;
        }

        /// <summary>
        /// These four helpers each hand one of the owner's two lists to the inherited add or remove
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
        /// Unsubscribing first keeps the null selection below from reaching the handler. If the
        /// combo box was never built, the getter creates one here just to release it.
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
