/*
 * Keeps one table row's read-access combination in step with three lists of the owner runnable:
 * DataReadAccesss, DataReceivePointByArguments and DataReceivePointByValues. AddElement merges
 * each incoming element's access kind into the current combination and writes the result to the
 * combo box's SelectedItem while PreventUpdateCausedByInternalAdd is set. While that flag is set,
 * the PropertyChanged handler only records the selection. A selection made later with the flag
 * clear makes the handler compare the old combination with the new one and add or remove variable
 * accesses through the base class. SelectedReadAccess is the state both paths read and write, and
 * Dispose detaches the handler before it clears the selection.
 */
using System;
using System.ComponentModel;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    /// <summary>
    /// Builds on DataAccessWrapper, which supplies the owner runnable, Elements, the
    /// PreventUpdateCausedByInternalAdd flag, UpdateVariableAccessRefs and the add/remove
    /// operations used near the end of this class.
    /// </summary>
    public class DataReadAccessWrapper : DataAccessWrapper
    {
        /// <summary>
        /// Created lazily by the AccessOrDirection getter; the code reads it through that getter so
        /// the handler is attached before any selection is made.
        /// </summary>
        private ComboBoxCellViewModel accessOrDirection;

        /// <summary>
        /// Combination last recorded by the handler or by AddElement; the handler compares it with
        /// the new selection to decide which lists change. Before the first AddElement it holds the
        /// enum's default value.
        /// </summary>
        private AccessDirection.ReadAccess selectedReadAccess;

        /// <summary>
        /// A wrapper starts with one element; further elements of the same row are merged in with
        /// AddElement.
        /// </summary>
        public DataReadAccessWrapper(IRunnableEntity runnableEntity, IVariableAccess element, AccessDirection.ReadAccess readAccess) : base(runnableEntity)
        {
            // Runs before UpdateVariableAccessRefs, so Elements and the combination already
            // include the first element when that base call runs.
            this.AddElement(element, readAccess);
            UpdateVariableAccessRefs();
        }

        [WrapperProperty(Header = "Access/Direction")]
        public override ComboBoxCellViewModel AccessOrDirection
        {
            get
            {
                // The first access builds the view model from all display values of ReadAccessDict
                // and subscribes the handler; later calls return the same instance until Dispose
                // clears the field.
                if (accessOrDirection == null)
                {
                    this.accessOrDirection = new ComboBoxCellViewModel(AccessDirection.ReadAccessDict.Values);
                    this.accessOrDirection.PropertyChanged += this.AccessOrDirectionOnPropertyChanged;
                }
                return this.accessOrDirection;
            }
        }
        
        /// <summary>
        /// Setting this property does not update the runnable's data accesses. It holds the current AccessDirection combination.
        /// </summary>
        public AccessDirection.ReadAccess SelectedReadAccess 
        {
            get { return selectedReadAccess; }
            set
            {
                selectedReadAccess = value;
            }
        }

        /// <summary>
        /// Merges one more element's access kind into the row's combination. In most states
        /// readAccess must be a single kind (Read, ReceiveByArgument or ReceiveByValue), and a
        /// combined kind reaches a default branch and throws ArgumentOutOfRangeException. The
        /// exceptions are the Empty state and the full ReadReceiveByArgumentAndValue state. The
        /// runnable's lists are not changed here, because the flag makes the handler only record
        /// the selection.
        /// </summary>
        public void AddElement(IVariableAccess element, AccessDirection.ReadAccess readAccess)
        {
            // Adding an element must not update the runnable's data accesses.
            // The selection is set directly below.
            PreventUpdateCausedByInternalAdd = true;

            // The outer switch is the combination before this element and the inner switch is the
            // new element's kind. The result is the union of both: it is written to
            // SelectedReadAccess and then shown through SelectedItem. Each inner branch that
            // widens the combination uses goto case to jump to the branch that only reselects.
            switch (this.selectedReadAccess)
            {
                // For the first element the selection comes straight from readAccess.
                // SelectedReadAccess is not set here; it is left to the handler, which records the
                // value when the combo reports the SelectedItem change under the flag.
                case AccessDirection.ReadAccess.Empty:
                    AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[readAccess];
                    break;
                // Read widens to ReadReceiveByArgument or ReadReceiveByValue, depending on the new
                // kind.
                case AccessDirection.ReadAccess.Read:
                    switch (readAccess)
                    {
                        // Example: combination Read plus a ReceiveByArgument element gives
                        // ReadReceiveByArgument. The goto then lands in the Read case, which
                        // displays ReadAccessDict[ReadReceiveByArgument].
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReadReceiveByArgument;
                            goto case AccessDirection.ReadAccess.Read;
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReadReceiveByValue;
                            goto case AccessDirection.ReadAccess.Read;
                        // The new kind equals the current combination, so there is nothing to
                        // widen and the current combination is reselected.
                        case AccessDirection.ReadAccess.Read:
                            AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[this.SelectedReadAccess];
                            break;
                        default:
                            // Combined kinds are not accepted as the new element's kind in this
                            // state.
                            throw new ArgumentOutOfRangeException("readAccess");
                    }
                    break;
                // Mirrors the Read case: Read gives ReadReceiveByArgument, and ReceiveByValue
                // gives ReceiveByArgumentAndValue.
                case AccessDirection.ReadAccess.ReceiveByArgument:
                    switch (readAccess)
                    {
                        case AccessDirection.ReadAccess.Read:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReadReceiveByArgument;
                            goto case AccessDirection.ReadAccess.ReceiveByArgument;
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReceiveByArgumentAndValue;
                            goto case AccessDirection.ReadAccess.ReceiveByArgument;
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[this.SelectedReadAccess];
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("readAccess");
                    }
                    break;
                // ReadReceiveByArgument already covers Read and ReceiveByArgument, so only
                // ReceiveByValue widens it, to the full ReadReceiveByArgumentAndValue.
                case AccessDirection.ReadAccess.ReadReceiveByArgument:
                    switch (readAccess)
                    {
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue;
                            // Jumps to the shared Read/ReceiveByArgument label, which reselects
                            // the widened combination.
                            goto case AccessDirection.ReadAccess.Read;
                        case AccessDirection.ReadAccess.Read:
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[this.SelectedReadAccess];
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("readAccess");
                    }
                    break;
                // ReceiveByValue widens with Read to ReadReceiveByValue and with ReceiveByArgument
                // to ReceiveByArgumentAndValue.
                case AccessDirection.ReadAccess.ReceiveByValue:
                    switch (readAccess)
                    {
                        case AccessDirection.ReadAccess.Read:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReadReceiveByValue;
                            goto case AccessDirection.ReadAccess.ReceiveByValue;
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReceiveByArgumentAndValue;
                            goto case AccessDirection.ReadAccess.ReceiveByValue;
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[this.SelectedReadAccess];
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("readAccess");
                    }
                    break;
                // Only ReceiveByArgument adds something new to ReadReceiveByValue, which gives the
                // full combination.
                case AccessDirection.ReadAccess.ReadReceiveByValue:
                    switch (readAccess)
                    {
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue;
                            goto case AccessDirection.ReadAccess.Read;
                        case AccessDirection.ReadAccess.Read:
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[this.SelectedReadAccess];
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("readAccess");
                    }
                    break;
                // Only Read can widen ReceiveByArgumentAndValue; the other two kinds are already
                // part of it.
                case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                    switch (readAccess)
                    {
                        case AccessDirection.ReadAccess.Read:
                            this.SelectedReadAccess = AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue;
                            goto case AccessDirection.ReadAccess.ReceiveByArgument;
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[this.SelectedReadAccess];
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("readAccess");
                    }
                    break;
                // The full combination absorbs any kind, so readAccess is not inspected and this
                // branch never throws.
                case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                    AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[this.SelectedReadAccess];
                    break;
                // Reached when the current combination is none of the values listed above.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Allow Update.
            PreventUpdateCausedByInternalAdd = false;

            // Add to elements
            this.Elements.Add(element);
        }

        /// <summary>
        /// Reacts to combo changes. With the suppression flag set, it only records the selection.
        /// Otherwise it adds or removes the variable access in the runnable's three lists so they
        /// match the new combination, then records that combination.
        /// </summary>
        private void AccessOrDirectionOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Ignores other property notifications, and also a null selection such as the one
            // Dispose sets.
            if (propertyChangedEventArgs.PropertyName != "SelectedItem" || AccessOrDirection.SelectedItem == null)
            {
                return;
            }

            // Maps the selected item's text back to the enum, so each display value offered by the
            // combo needs a matching key in StringToReadAccessDict for this lookup to succeed.
            AccessDirection.ReadAccess currentReadAccess =
                AccessDirection.StringToReadAccessDict[AccessOrDirection.SelectedItem.ToString()];

            // Set while AddElement runs. The selection then describes elements being added rather
            // than a user edit, so the lists are left alone and only the value is stored.
            if (PreventUpdateCausedByInternalAdd == true)
            {
                this.SelectedReadAccess = currentReadAccess;
                return;
            }

            // The outer switch is the previous combination and the inner switch the new one. Each
            // case removes the access from lists the old combination had and the new one lacks. It
            // adds an access to lists the new combination has and the old one lacked. Lists
            // present in both are left as they are.
            switch (this.SelectedReadAccess)
            {
                case AccessDirection.ReadAccess.Read:
                    switch (currentReadAccess)
                    {
                        // The selection is unchanged, so nothing needs to change.
                        case AccessDirection.ReadAccess.Read:
                            break;
                        // Example: Read to ReceiveByArgument drops the read access and creates a
                        // by-argument access. Read to ReadReceiveByArgument, just below, keeps the
                        // read access and only adds the by-argument one.
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgument:
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByValue:
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        // Moving from Read to ReceiveByArgumentAndValue takes one removal and two
                        // additions.
                        case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        // Choosing Empty from a non-empty combination is not listed, so it lands
                        // here and throws; so does any unknown value.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // From ReceiveByArgument, targets that still include by-argument keep that access
                // and only add the missing ones.
                case AccessDirection.ReadAccess.ReceiveByArgument:
                    switch (currentReadAccess)
                    {
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            break;
                        case AccessDirection.ReadAccess.Read:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            this.AddNewVariableAccessToDataReadAccess();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgument:
                            this.AddNewVariableAccessToDataReadAccess();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByValue:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            this.AddNewVariableAccessToDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                            this.AddNewVariableAccessToDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                case AccessDirection.ReadAccess.ReadReceiveByArgument:
                    switch (currentReadAccess)
                    {
                        case AccessDirection.ReadAccess.ReadReceiveByArgument:
                            break;
                        case AccessDirection.ReadAccess.Read:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.RemoveVariableAccessFromDataReadAccess();
                            break;
                        // Nothing in common with the old combination: both existing accesses are
                        // removed and a by-value access is created.
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByValue:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                            this.AddNewVariableAccessToDataReceiveByValue();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // Same pattern as the ReceiveByArgument case, with the roles of the by-argument
                // and by-value lists swapped.
                case AccessDirection.ReadAccess.ReceiveByValue:
                    switch (currentReadAccess)
                    {
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            break;
                        case AccessDirection.ReadAccess.Read:
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            this.AddNewVariableAccessToDataReadAccess();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgument:
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            this.AddNewVariableAccessToDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByValue:
                            this.AddNewVariableAccessToDataReadAccess();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                            this.AddNewVariableAccessToDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                case AccessDirection.ReadAccess.ReadReceiveByValue:
                    switch (currentReadAccess)
                    {
                        case AccessDirection.ReadAccess.ReadReceiveByValue:
                            break;
                        case AccessDirection.ReadAccess.Read:
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            break;
                        // Example: ReadReceiveByValue to ReceiveByArgument removes the read and
                        // by-value accesses, then adds a by-argument access, three calls in all.
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgument:
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.RemoveVariableAccessFromDataReadAccess();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                            this.AddNewVariableAccessToDataReceiveByArguments();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // From ReceiveByArgumentAndValue only the read list can gain an access; the two
                // receive lists can only lose one.
                case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                    switch (currentReadAccess)
                    {
                        case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                            break;
                        case AccessDirection.ReadAccess.Read:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            this.AddNewVariableAccessToDataReadAccess();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgument:
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            this.AddNewVariableAccessToDataReadAccess();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByValue:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            this.AddNewVariableAccessToDataReadAccess();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                            this.AddNewVariableAccessToDataReadAccess();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // From the full combination every change is a pure removal, because no other
                // combination has a list that the full one lacks.
                case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                    switch (currentReadAccess)
                    {
                        case AccessDirection.ReadAccess.ReadReceiveByArgumentAndValue:
                            break;
                        // Read keeps only the read access, so both receive lists lose theirs.
                        case AccessDirection.ReadAccess.Read:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgument:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByArgument:
                            this.RemoveVariableAccessFromDataReceiveByValue();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByValue:
                            this.RemoveVariableAccessFromDataReadAccess();
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReadReceiveByValue:
                            this.RemoveVariableAccessFromDataReceiveByArguments();
                            break;
                        case AccessDirection.ReadAccess.ReceiveByArgumentAndValue:
                            this.RemoveVariableAccessFromDataReadAccess();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // With no previous combination the lists are not changed; the new value is only
                // recorded below.
                case AccessDirection.ReadAccess.Empty:
                    break;
                // Any previous value not listed above throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Recorded only after the lists are updated, because the switch above needs the old
            // combination.
            this.SelectedReadAccess = currentReadAccess;
        }

        #region Runnable entity accesses

        /// <summary>
        /// Each of these six helpers binds one of the runnable's three lists to the base add or
        /// remove operation, so the transition table above reads as moves between lists.
        /// </summary>
        private void AddNewVariableAccessToDataReadAccess()
        {
            base.AddNewVariableAccessTo(this.OwnerRunnableEntity.DataReadAccesss);
        }

        /// <summary>
        /// Reads the list from OwnerRunnableEntity at call time, so the call uses whatever list the
        /// owner returns at that moment.
        /// </summary>
        private void RemoveVariableAccessFromDataReadAccess()
        {
            base.RemoveVariableAccessFrom(this.OwnerRunnableEntity.DataReadAccesss);
        }

        /// <summary>
        /// Target list for the ReceiveByArgument part of a combination.
        /// </summary>
        private void AddNewVariableAccessToDataReceiveByArguments()
        {
            base.AddNewVariableAccessTo(this.OwnerRunnableEntity.DataReceivePointByArguments);
        }

        private void RemoveVariableAccessFromDataReceiveByArguments()
        {
            base.RemoveVariableAccessFrom(this.OwnerRunnableEntity.DataReceivePointByArguments);
        }

        /// <summary>
        /// Target list for the ReceiveByValue part of a combination.
        /// </summary>
        private void AddNewVariableAccessToDataReceiveByValue()
        {
            base.AddNewVariableAccessTo(this.OwnerRunnableEntity.DataReceivePointByValues);
        }

        private void RemoveVariableAccessFromDataReceiveByValue()
        {
            base.RemoveVariableAccessFrom(this.OwnerRunnableEntity.DataReceivePointByValues);
        }

        #endregion

        /// <summary>
        /// Detaches the handler before clearing the selection, so the null assignment cannot start
        /// any transition logic. The field is cleared only after the getter calls above, so they
        /// still reach the existing instance.
        /// </summary>
        public override void Dispose()
        {
            this.AccessOrDirection.PropertyChanged -= this.AccessOrDirectionOnPropertyChanged;
            // Cleared after unsubscribing; the handler would ignore a null selection in any case.
            this.AccessOrDirection.SelectedItem = null;
            this.accessOrDirection = null;
            // The base cleanup runs after this class has released its view model.
            base.Dispose();
        }
    }
}
